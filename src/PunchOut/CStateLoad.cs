/*
 * Sets up the boxing ring and the opponent and player sprites in their idle textures, then starts
 * the music. The music's ID is kept on the owner so CStateFight can stop it on exit. The fight
 * then begins at once.
 */
using Microsoft.Xna.Framework;
using Engine.Pattern;
using Engine.Rendering;
using Engine.Sound;

namespace GameJamA.PunchOut
{
    public class CStateLoad : CState<PunchOut>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public override void Enter(PunchOut owner)
        {
            CRenderingManager renderMng = CRenderingManager.Instance;
            renderMng.AddSprite("PunchOut/Ring", Vector2.Zero, CRenderingManager.ELAYERS.BACKGROUND);
            owner.m_Opponent = renderMng.AddSprite("PunchOut/OpponentIdle", new Vector2(412, 150), CRenderingManager.ELAYERS.SPRITELAYER);
            owner.m_Player = renderMng.AddSprite("PunchOut/PlayerIdle", new Vector2(432, 450), CRenderingManager.ELAYERS.SPRITELAYER);
            owner.Music = CSoundManager.Instance.PlaySound("PunchOut/Music", true);
            owner.StateMachine.ChangeState(CStateFight.Instance);
        }
    }
}
