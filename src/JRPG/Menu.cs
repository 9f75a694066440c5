/*
 * Tracks which of four battle-menu entries is highlighted and shows it by swapping the texture of
 * a sprite passed in by the caller. The selection starts at 0 and moves with SelectUp and
 * SelectDown, wrapping at both ends. Each change, and the constructor, calls _UpdateGraphics, so
 * the sprite's texture tracks Selected.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using Engine.Rendering;

namespace GameJamA.JRPG
{
    class Menu
    {
        int m_selected;
        public int Selected
        {
            get { return m_selected; }
        }
        CSprite m_sprite;
        public Menu(CSprite spr)
        {
            m_sprite = spr;
            // Sets the texture for the initial index 0, so the sprite matches Selected before any
            // input.
            _UpdateGraphics();
        }
        public void SelectUp()
        {
            m_selected--;
            if (m_selected < 0)
            {
                // Up from 0 gives -1, which wraps to the last entry, 3.
                m_selected = 3;
            }
            _UpdateGraphics();
        }
        public void SelectDown()
        {
            m_selected++;
            // There are four entries, so down from 3 wraps to 0.
            if (m_selected >= 4)
            {
                m_selected = 0;
            }
            _UpdateGraphics();
        }
        private void _UpdateGraphics()
        {
            // Indexes 0 to 3 map to the attack, defend, heal and flee textures; any other value
            // would leave the texture unchanged.
            switch (m_selected)
            {
                case 0:
                    m_sprite.SetTexture("menuAttackSelected");
                    break;
                case 1:
                    m_sprite.SetTexture("menuDefendSelected");
                    break;
                case 2:
                    m_sprite.SetTexture("menuHealSelected");
                    break;
                case 3:
                    m_sprite.SetTexture("menuFleeSelected");
                    break;
            }
        }
    }
}
