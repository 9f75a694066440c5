/*
 * Builds the battle scene once on entry: a background, hero and enemy sprites, an HP bar sprite
 * for each fighter, and an attack menu that wraps its own sprite. Every sprite the battle needs is
 * stored on the owner. Control then passes straight to CStateBattle.
 */
using Microsoft.Xna.Framework;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.JRPG
{
    public class CStateLoad : CState<JRPG>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public override void Enter(JRPG owner)
        {
            CRenderingManager renderMng = CRenderingManager.Instance;
            renderMng.AddSprite("JRPG/Background", Vector2.Zero, CRenderingManager.ELAYERS.BACKGROUND);
            owner.m_Hero = renderMng.AddSprite("JRPG/Hero", new Vector2(250, 350), CRenderingManager.ELAYERS.SPRITELAYER);
            owner.m_Enemy = renderMng.AddSprite("JRPG/Enemy", new Vector2(650, 320), CRenderingManager.ELAYERS.SPRITELAYER);
            // Each bar sits 30 pixels above its fighter: the hero is at y 350 and his bar at y
            // 320, the enemy at y 320 and his bar at y 290. Moving a fighter means moving its bar
            // as well.
            owner.m_HeroBar = renderMng.AddSprite("JRPG/HpBar", new Vector2(230, 320), CRenderingManager.ELAYERS.MAIN_GAME_SCREEN_LAYER);
            owner.m_EnemyBar = renderMng.AddSprite("JRPG/HpBar", new Vector2(650, 290), CRenderingManager.ELAYERS.MAIN_GAME_SCREEN_LAYER);
            owner.m_Menu = new Menu(renderMng.AddSprite("menuAttackSelected", new Vector2(40, 560), CRenderingManager.ELAYERS.MAIN_GAME_SCREEN_LAYER));
            owner.StateMachine.ChangeState(CStateBattle.Instance);
        }
    }
}
