/*
 * Places the two paddles at the same height on opposite sides and the ball at the origin, and
 * stores all three on the owner. The ball's position is only a starting value, since the play
 * state's Enter serves it from the centre.
 */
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
            CRenderingManager renderMng = CRenderingManager.Instance;
            owner.m_Player = renderMng.AddSprite("Pong/Paddle", new Vector2(32, 336), CRenderingManager.ELAYERS.SPRITELAYER);
            owner.m_Computer = renderMng.AddSprite("Pong/Paddle", new Vector2(976, 336), CRenderingManager.ELAYERS.SPRITELAYER);
            owner.m_Ball = renderMng.AddSprite("Pong/Ball", Vector2.Zero, CRenderingManager.ELAYERS.SPRITELAYER);
            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
