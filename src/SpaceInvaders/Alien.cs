/*
 * Holds one alien's sprite and flips it between two textures on each Update while it is visible.
 * It also keeps a kill flag and an IsFirst marker that callers set. The constructor and Reset both
 * leave the alien hidden, not killed, not first, and showing texture1.
 */
using Engine.Rendering;

namespace GameJamA.SpaceInvaders
{
    public class Alien
    {
        public bool IsFirst
        {
            get { return m_IsFirst; }
            set { m_IsFirst = value; }
        }

        public bool IsKilled
        {
            get { return m_IsKilled; }
            set { m_IsKilled = value; }
        }

        public CSprite Sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Alien(CSprite sprite, string texture1, string texture2)
        {
            m_Sprite = sprite;
            m_Texture1 = texture1;
            m_Texture2 = texture2;
            // The sprite ends on texture1, matching m_IsTexture1 = true below.
            m_Sprite.SetTexture(m_Texture2);
            m_Sprite.SetTexture(m_Texture1);
            m_IsTexture1 = true;
            m_IsFirst = false;
            m_Sprite.Visible = false;
            m_IsKilled = false;
        }

        public void Reset()
        {
            m_Sprite.SetTexture(m_Texture1);
            m_IsTexture1 = true;
            m_IsFirst = false;
            m_Sprite.Visible = false;
            m_IsKilled = false;
        }

        public void Update()
        {
            if (m_Sprite.Visible)
            {
                if (m_IsTexture1)
                {
                    m_Sprite.SetTexture(m_Texture2);
                }
                else
                {
                    m_Sprite.SetTexture(m_Texture1);
                }
            }

            // Flips even while hidden, so the texture phase keeps advancing for invisible aliens.
            m_IsTexture1 = !m_IsTexture1;
        }

        public void Kill()
        {
            // A later Update on a visible alien replaces this explosion texture with one of the
            // two normal ones.
            m_Sprite.SetTexture("SpaceInvaders/AlienExplode");
            m_IsKilled = true;
        }

        private CSprite m_Sprite;
        private string m_Texture1;
        private string m_Texture2;
        private bool m_IsTexture1;
        private bool m_IsFirst;
        private bool m_IsKilled;
        private float m_UpdateDelay;
    }
}
