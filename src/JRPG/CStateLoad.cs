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
            AddSprite("JRPG/Background", Vector2.Zero, CRenderingManager.ELAYERS.BACKGROUND);
            owner.m_Hero = AddSprite("JRPG/Hero", new Vector2(250, 350), CRenderingManager.ELAYERS.SPRITELAYER);
            owner.m_Enemy = AddSprite("JRPG/Enemy", new Vector2(650, 320), CRenderingManager.ELAYERS.SPRITELAYER);
            owner.m_HeroBar = AddSprite("JRPG/HpBar", new Vector2(230, 320), CRenderingManager.ELAYERS.MAIN_GAME_SCREEN_LAYER);
            owner.m_EnemyBar = AddSprite("JRPG/HpBar", new Vector2(650, 290), CRenderingManager.ELAYERS.MAIN_GAME_SCREEN_LAYER);
            owner.m_Menu = new Menu(AddSprite("menuAttackSelected", new Vector2(40, 560), CRenderingManager.ELAYERS.MAIN_GAME_SCREEN_LAYER));
            owner.StateMachine.ChangeState(CStateBattle.Instance);
        }

        private static CSprite AddSprite(string texture, Vector2 position, CRenderingManager.ELAYERS layer)
        {
            CSprite sprite = new CSprite();
            sprite.SetTexture(texture);
            sprite.Position = position;
            CRenderingManager.Instance.AddRenderable(sprite, layer);
            return sprite;
        }
    }
}
