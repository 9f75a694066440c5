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
            owner.m_Background = new CSprite();
            owner.m_Background.SetTexture("MarioFinale/Background");
            CRenderingManager.Instance.AddRenderable(owner.m_Background, CRenderingManager.ELAYERS.BACKGROUND);

            // At the left edge, on the floor.
            owner.m_MarioObj = new MarioFinale.MarioObject();
            owner.m_MarioObj.m_vPosition = new Vector2(0, 653);
            owner.m_MarioObj.m_Sprite = new CSprite();
            owner.m_MarioObj.m_Sprite.SetTexture("mario/walk1");
            owner.m_MarioObj.m_Sprite.Position = owner.m_MarioObj.m_vPosition;
            CRenderingManager.Instance.AddRenderable(owner.m_MarioObj.m_Sprite, CRenderingManager.ELAYERS.SPRITELAYER);

            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
