/*
 * Builds the Pitfall scene. It adds the background; Harry, with five standing-and-running names
 * and five jumping names; and a vine with seven animation names. Harry and the vine each get a
 * sprite made from their first name, at their object's own starting position. Control then goes to
 * CStateIntro rather than to play.
 */
using Microsoft.Xna.Framework;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.Pitfall
{
    public class CStateLoad : CState<Pitfall>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public override void Enter(Pitfall owner)
        {
            CRenderingManager renderMng = CRenderingManager.Instance;

            // The ground has the pit between x 300 and 660 and the way down between 100 and 290.
            renderMng.AddSprite("Pitfall/Background", Vector2.Zero, CRenderingManager.ELAYERS.BACKGROUND);

            owner.m_Harry = new Pitfall.HarryObject();
            for (int i = 0; i < 5; ++i)
            {
                // Standing, then four running frames.
                owner.m_Harry.SpriteNames.Add("Pitfall/Harry" + i);
                owner.m_Harry.JumpingSprites.Add("Pitfall/Jump" + i);
            }
            // Must come after the loop, because it reads the first entry of SpriteNames.
            owner.m_Harry.m_Sprite = renderMng.AddSprite(owner.m_Harry.SpriteNames[0], owner.m_Harry.m_vPosition, CRenderingManager.ELAYERS.SPRITELAYER);

            owner.m_Vine = new Pitfall.VineObject();
            for (int i = 0; i < 7; ++i)
            {
                owner.m_Vine.SpriteNames.Add("Pitfall/Vine" + i);
            }
            owner.m_Vine.m_Sprite = renderMng.AddSprite(owner.m_Vine.SpriteNames[0], owner.m_Vine.m_vPosition, CRenderingManager.ELAYERS.SPRITELAYER);

            owner.StateMachine.ChangeState(CStateIntro.Instance);
        }
    }
}
