/*
 * Sets up the finale on entry. It adds the background, then creates a Mario object and sets its
 * position before its sprite is created at that same point, so the sprite and the object start
 * together. Control then passes straight to CStatePlay.
 */
using Microsoft.Xna.Framework;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.MarioFinale
{
    public class CStateLoad : CState<MarioFinale>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public override void Enter(MarioFinale owner)
        {
            CRenderingManager renderMng = CRenderingManager.Instance;
            owner.m_Background = renderMng.AddSprite("MarioFinale/Background", Vector2.Zero, CRenderingManager.ELAYERS.BACKGROUND);

            // At the left edge, on the floor.
            owner.m_MarioObj = new MarioFinale.MarioObject();
            owner.m_MarioObj.m_vPosition = new Vector2(0, 653);
            owner.m_MarioObj.m_Sprite = renderMng.AddSprite("mario/walk1", owner.m_MarioObj.m_vPosition, CRenderingManager.ELAYERS.SPRITELAYER);

            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
