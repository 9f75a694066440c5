/*
 * Sets up DigDug on entry: fills the player's sprite list with a full grid of dirt tiles on the
 * background layer, hides the tile at the player's current index, puts the player sprite on that
 * tile, starts the looping music and moves to CStatePlay, which receives the music's id through
 * the owner.
 */
using Microsoft.Xna.Framework;
using Engine.Pattern;
using Engine.Rendering;
using Engine.Sound;

namespace GameJamA.DigDug
{
    public class CStateLoad : CState<DigDug>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public override void Enter(DigDug owner)
        {
            CRenderingManager renderMng = CRenderingManager.Instance;
            DigDug.PlayerObject player = owner.m_Player;

            // 24 rows of 32 dirt cells of 32x32.
            for (int i = 0; i < 768; ++i)
            {
                // i % 32 is the column and i / 32 the row, so index 40 lies at (256, 32).
                player.m_SpriteArray.Add(renderMng.AddSprite("DigDug/Dirt", new Vector2((i % 32) * 32, (i / 32) * 32), CRenderingManager.ELAYERS.BACKGROUND));
            }
            // The starting cell is shown as already dug.
            player.m_SpriteArray[player.iCurrentIndex].Visible = false;

            player.m_Sprite = renderMng.AddSprite("DigDug/PlayerLeft", player.m_SpriteArray[player.iCurrentIndex].Position, CRenderingManager.ELAYERS.SPRITELAYER);

            owner.m_Music = CSoundManager.Instance.PlaySound("DigDug/Music", true);
            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
