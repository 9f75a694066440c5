/*
 * Builds the Asteroids scene on entry: the background at the origin, the ship at the background's
 * middle, and five rocks at random spots, then hands control to CStatePlay. The field is exactly
 * the background texture, since the centre is half its size. Candidate rock positions are drawn
 * over the whole field and discarded when too close to the ship, so the loop repeats until five
 * are kept. CreateCentred is also used by CStatePlay for shots.
 */
using Microsoft.Xna.Framework;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.Asteroids
{
    public class CStateLoad : CState<Asteroids>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        private const int RockCount = 5;

        public override void Enter(Asteroids owner)
        {
            CRenderingManager renderMng = CRenderingManager.Instance;

            owner.m_Background = renderMng.AddSprite("Asteroids/Background", Vector2.Zero, CRenderingManager.ELAYERS.BACKGROUND);

            // Half the background size; a 1024x768 background gives (512, 384), and doubled it
            // spans the whole field.
            Vector2 vCentre = new Vector2(owner.m_Background.Texture.Width, owner.m_Background.Texture.Height) / 2;
            owner.m_Ship = CreateCentred("Asteroids/Ship", vCentre);

            // Rock treats Position as the centre; none starts within 200 of the ship.
            while (owner.m_Rocks.Count < RockCount)
            {
                // Each RandFloat is in [0, 1), so (0.25, 0.5) on a 1024x768 field becomes (256,
                // 384).
                Vector2 vPosition = new Vector2(Engine.Helper.MathHelper.RandFloat(), Engine.Helper.MathHelper.RandFloat()) * vCentre * 2;
                if (Vector2.Distance(vPosition, vCentre) > 200)
                {
                    Rock rock = new Rock();
                    rock._spr = CreateCentred("Asteroids/Rock", vPosition);
                    owner.m_Rocks.Add(rock);
                }
            }

            // Called from inside Enter, this exits the load state and enters CStatePlay before
            // returning, so loading takes no frame of its own.
            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }

        /// <summary>
        /// A sprite on the sprite layer whose anchor is its texture's centre.
        /// </summary>
        public static CSprite CreateCentred(string texture, Vector2 position)
        {
            CSprite sprite = CRenderingManager.Instance.AddSprite(texture, position, CRenderingManager.ELAYERS.SPRITELAYER);
            // Anchoring at half the texture makes Position the sprite's centre and makes rotation
            // turn it about that centre.
            sprite.AnchorPosition = new Vector2(sprite.Texture.Width, sprite.Texture.Height) / 2;
            return sprite;
        }
    }
}
