/*
 * Holds a Tetris minigame built like Pitfall's. A state machine bound to this game starts in the
 * load state at Init, is stepped on each Update and is switched to null on Destroy. Update returns
 * false once Quit is set. The final note sprite and the cell grid are public, and a state fills
 * them in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Engine.Input;
using Engine.Rendering;
using Engine.Sound;
using Engine.Pattern;


namespace GameJamA.Tetris
{
    public class Tetris : BaseGame
    {
        private bool m_bQuit = false;
        private CStateMachine<Tetris> m_StateMachine = null;


        public CStateMachine<Tetris> StateMachine
        {
            get { return m_StateMachine; }
        }

        public bool Quit
        {
            get { return m_bQuit; }
            set { m_bQuit = value; }
        }

        public CSprite m_FinalNote = new CSprite();
        // The well's cells, [column, row]; row 0 is the top.
        public CSprite[,] m_Cells;

        public Tetris()
            : base()
        {
            // The machine is bound to this game, so its states can reach the cells and Quit.
            m_StateMachine = new CStateMachine<Tetris>(this);
        }

        public override bool Init()
        {
            CRenderingManager.Instance.AddRenderable(m_FinalNote, CRenderingManager.ELAYERS.Top);
            m_FinalNote.Position = new Vector2(100.0f, 0.0f);

           
            // The final note is placed before the load state runs.
            m_StateMachine.ChangeState(CStateLoad.Instance);
            return true;
        }

        public override bool Destroy()
        {
            // Switching to null leaves the current state as part of teardown.
            m_StateMachine.ChangeState(null);
            return true;
        }

        public override bool Update(float fElapsedTime)
        {
            m_StateMachine.Update(fElapsedTime);
            if (m_bQuit)
            {
                // False tells the caller this game has ended.
                return false;
            }
            return true;
        }
    }
}
