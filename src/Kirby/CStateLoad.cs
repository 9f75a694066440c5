/*
 * Sets up the Kirby scene. It adds the background, then builds a SpriteEx for Kirby by hand, cut
 * to the first walking frame and placed at the left edge on the floor, and adds it to the sprite
 * layer. Control then passes to CStatePlay.
 */
using Microsoft.Xna.Framework;
using Engine.Pattern;
using Engine.Rendering;
using Engine.Resource;

namespace GameJamA.Kirby
{
    public class CStateLoad : CState<Kirby>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public override void Enter(Kirby owner)
        {
            CRenderingManager.Instance.AddSprite("Kirby/Background", Vector2.Zero, CRenderingManager.ELAYERS.BACKGROUND);

            owner.m_Kirby = new SpriteEx();
            owner.m_Kirby.SetTexture(CResourceManager.Instance.GetTexture("Kirby/Kirby"));
            // Uses CStatePlay's Frame and FloorY, so the starting pose matches the frames and
            // floor that the play state animates.
            owner.m_Kirby.SetSourceRect(CStatePlay.Frame(0));
            owner.m_Kirby.Position = new Vector2(0, CStatePlay.FloorY);
            CRenderingManager.Instance.AddRenderable(owner.m_Kirby, CRenderingManager.ELAYERS.SPRITELAYER);

            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
