/*
 * Creates the Tetris well as a Columns-by-Rows array of block sprites indexed column first. There
 * is one sprite per cell, made up front and hidden. Control then passes to CStatePlay.
 */
using Microsoft.Xna.Framework;
using Engine.Globals;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.Tetris
{
    public class CStateLoad : CState<Tetris>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public const int Columns = 10;
        public const int Rows = 20;
        private const int CellSize = 32;

        public override void Enter(Tetris owner)
        {
            // The well is centred on the screen; an empty cell is hidden.
            Vector2 vOrigin = new Vector2(Globals.Width - Columns * CellSize, Globals.Height - Rows * CellSize) / 2;
            owner.m_Cells = new CSprite[Columns, Rows];
            for (int x = 0; x < Columns; ++x)
            {
                for (int y = 0; y < Rows; ++y)
                {
                    // Cells sit CellSize apart from the origin, so cell (3, 5) is at the origin
                    // plus (96, 160).
                    owner.m_Cells[x, y] = CRenderingManager.Instance.AddSprite("Tetris/Block", vOrigin + new Vector2(x, y) * CellSize, CRenderingManager.ELAYERS.SPRITELAYER);
                    owner.m_Cells[x, y].Visible = false;
                }
            }
            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
