/*
 * Builds the Mario level once on entry: the background, a Mario object at the left with its
 * sprite, the flag sprite, two floor blocks, a hidden success banner, the theme sound, and a
 * listener for the Win event that reveals the banner. Each block is created twice: as a
 * BlockObject with a sprite, kept in m_lBlocks, and as a plain Rectangle handed to the Mario
 * object through SetBlocks. Control then moves to CStatePlay.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Engine.Event;
using Engine.Pattern;
using Engine.Rendering;
using Engine.Sound;

namespace GameJamA.Mario
{
    public class CStateLoad : CState<Mario>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        // Blocks on the floor between the start and the pole, low enough to jump over.
        private static readonly int[] s_BlockX = { 300, 550 };
        private const int BlockSize = 48;
        /// <summary>
        /// A block's top is FloorY - BlockSize, e.g. 709 - 48 = 661.
        /// </summary>
        private const int FloorY = 653 + 56;

        public override void Enter(Mario owner)
        {
            CRenderingManager renderMng = CRenderingManager.Instance;
            owner.m_Background = renderMng.AddSprite("Mario/Background", Vector2.Zero, CRenderingManager.ELAYERS.BACKGROUND);

            owner.m_MarioObj = new Mario.MarioObject();
            owner.m_MarioObj.m_vPosition = new Vector2(0, 653);
            owner.m_MarioObj.m_Sprite = renderMng.AddSprite("mario/walk1", owner.m_MarioObj.m_vPosition, CRenderingManager.ELAYERS.SPRITELAYER);
            owner.m_MarioObj.m_pFlag = renderMng.AddSprite("Mario/Flag", new Vector2(800, 300), CRenderingManager.ELAYERS.SPRITELAYER);

            List<Rectangle> blocks = new List<Rectangle>();
            foreach (int x in s_BlockX)
            {
                Mario.BlockObject block = new Mario.BlockObject();
                block.m_vPosition = new Vector2(x, FloorY - BlockSize);
                block.m_Sprite = renderMng.AddSprite("Mario/Block", block.m_vPosition, CRenderingManager.ELAYERS.SPRITELAYER);
                owner.m_lBlocks.Add(block);
                // The rectangle uses the same corner and size as the block sprite, so the Mario
                // object's list and the drawn blocks stay in line.
                blocks.Add(new Rectangle(x, FloorY - BlockSize, BlockSize, BlockSize));
            }
            owner.m_MarioObj.SetBlocks(blocks);

            owner.m_Success = renderMng.AddSprite("Textures/Success", new Vector2(100, 0), CRenderingManager.ELAYERS.ELAYERS_FRONT);
            owner.m_Success.Visible = false;

            // The returned ID is kept on the owner so the theme can be referred to later.
            owner.m_ThemeID = CSoundManager.Instance.PlaySound("Mario/Theme", true);
            // The lambda captures owner, so the Win event shows this level's banner.
            CEventSystem.Instance.RegisterListener("Win", () => owner.m_Success.Visible = true);

            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
