/*
 * A renderable that draws one texture, fetched by name through the resource manager, at its
 * position with its anchor, rotation, scale and depth. Bounds gives the axis-aligned rectangle
 * that Asteroids passes to its hit tests.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Engine.Resource;

namespace Engine.Rendering
{
    public class CSprite : CRenderable2D
    {
        private Texture2D m_Texture;

        public Texture2D Texture
        {
            get { return m_Texture; }
        }

        /// <summary>
        /// The rectangle the sprite covers on the screen, around its anchor.
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                // Top-left is position minus the scaled anchor; rotation is ignored. A 32x32
                // texture anchored at (16, 16), scale 1, at (100, 100) covers (84, 84) to (116,
                // 116).
                Vector2 vTopLeft = m_vPosition - m_vAnchorPosition * m_vScale;
                return new Rectangle((int)vTopLeft.X, (int)vTopLeft.Y, (int)(m_Texture.Width * m_vScale.X), (int)(m_Texture.Height * m_vScale.Y));
            }
        }

        public void SetTexture(string name)
        {
            // The resource manager caches by name, so sprites given the same name share one
            // Texture2D.
            m_Texture = CResourceManager.Instance.GetTexture(name);
        }

        public override string InstanceTypeName()
        {
            return "CSprite";
        }

        public override void DrawSelf(CRenderInfo renderInfo)
        {
            // A sprite with no texture yet draws nothing.
            if (m_Texture == null)
            {
                return;
            }
            renderInfo.SpriteBatch.Draw(m_Texture, AbsolutePosition, null, Color.White, m_fRotation,
                m_vAnchorPosition, m_vScale, SpriteEffects.None, m_fDepth);
        }
    }
}
