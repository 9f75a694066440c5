using Microsoft.Xna.Framework;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.Pong
{
    public class CStateLoad : CState<Pong>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public override void Enter(Pong owner)
        {
            owner.m_Player = AddSprite("Pong/Paddle", new Vector2(32, 336));
            owner.m_Computer = AddSprite("Pong/Paddle", new Vector2(976, 336));
            owner.m_Ball = AddSprite("Pong/Ball", Vector2.Zero);
            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }

        private static CSprite AddSprite(string texture, Vector2 position)
        {
            CSprite sprite = new CSprite();
            sprite.SetTexture(texture);
            sprite.Position = position;
            CRenderingManager.Instance.AddRenderable(sprite, CRenderingManager.ELAYERS.SPRITELAYER);
            return sprite;
        }
    }
}
