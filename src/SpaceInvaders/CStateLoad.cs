/*
 * Builds the invaders scene: a four-by-eight grid of aliens, then the cannon and a hidden shot.
 * Each alien wraps a new sprite in the sprite layer and is given two texture names. All of these
 * are stored on the owner for CStatePlay, which this state switches to at the end.
 */
using Microsoft.Xna.Framework;
using Engine.Globals;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.SpaceInvaders
{
    public class CStateLoad : CState<SpaceInvaders>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        private const int Rows = 4;
        private const int Columns = 8;

        public override void Enter(SpaceInvaders owner)
        {
            CRenderingManager renderMng = CRenderingManager.Instance;

            for (int row = 0; row < Rows; ++row)
            {
                for (int column = 0; column < Columns; ++column)
                {
                    CSprite sprite = new CSprite();
                    renderMng.AddRenderable(sprite, CRenderingManager.ELAYERS.SPRITELAYER);
                    Alien alien = new Alien(sprite, "SpaceInvaders/Alien1", "SpaceInvaders/Alien2");
                    // Columns are 64 pixels apart and rows 48 apart, so row 1, column 2 sits at
                    // (228, 128).
                    sprite.Position = new Vector2(100 + column * 64, 80 + row * 48);
                    sprite.Visible = true;
                    owner.m_Aliens.Add(alien);
                }
            }

            // The cannon stands in the middle at the bottom.
            owner.m_Cannon = renderMng.AddSprite("SpaceInvaders/Cannon", Vector2.Zero, CRenderingManager.ELAYERS.SPRITELAYER);
            // The cannon is first added at the origin because its texture width is needed to
            // centre it.
            owner.m_Cannon.Position = new Vector2((Globals.Width - owner.m_Cannon.Texture.Width) / 2, Globals.Height - 64);

            owner.m_Shot = renderMng.AddSprite("SpaceInvaders/Shot", Vector2.Zero, CRenderingManager.ELAYERS.SPRITELAYER);
            // The play state uses Visible as its flag for a shot in flight.
            owner.m_Shot.Visible = false;

            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
