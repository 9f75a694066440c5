using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Engine.Rendering
{
    public class CRenderingManager
    {
        /// <summary>
        /// Drawn in this order, so a later layer covers an earlier one.
        /// </summary>
        public enum ELAYERS
        {
            BACKGROUND,
            SPRITELAYER,
            MAIN_GAME_SCREEN_LAYER,
            ELAYERS_FRONT,
            ELAYER_GUI_4,
            Top
        }

        public static readonly CRenderingManager Instance = new CRenderingManager();

        private CRenderInfo m_RenderInfo;
        private List<CRenderable2D>[] m_Layers;

        private CRenderingManager()
        {
            m_Layers = new List<CRenderable2D>[Enum.GetValues(typeof(ELAYERS)).Length];
            for (int i = 0; i < m_Layers.Length; ++i)
            {
                m_Layers[i] = new List<CRenderable2D>();
            }
        }

        public void Init(CRenderInfo renderInfo)
        {
            m_RenderInfo = renderInfo;
            Clear();
        }

        public void AddRenderable(CRenderable2D renderable, ELAYERS layer)
        {
            m_Layers[(int)layer].Add(renderable);
        }

        /// <summary>
        /// A new sprite that shows the texture at the position, added to the layer.
        /// </summary>
        public CSprite AddSprite(string texture, Vector2 position, ELAYERS layer)
        {
            CSprite sprite = new CSprite();
            sprite.SetTexture(texture);
            sprite.Position = position;
            AddRenderable(sprite, layer);
            return sprite;
        }

        /// <summary>
        /// Takes every renderable out, as when one game ends and the next starts.
        /// </summary>
        public void Clear()
        {
            foreach (List<CRenderable2D> layer in m_Layers)
            {
                layer.Clear();
            }
        }

        public void Draw()
        {
            if (m_RenderInfo == null)
            {
                return;
            }
            foreach (List<CRenderable2D> layer in m_Layers)
            {
                // Back to front: within a layer the larger depth is drawn first. The textures are
                // loaded from PNG files without premultiplied alpha.
                m_RenderInfo.SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
                foreach (CRenderable2D renderable in layer)
                {
                    if (renderable.Visible)
                    {
                        renderable.DrawSelf(m_RenderInfo);
                    }
                }
                m_RenderInfo.SpriteBatch.End();
            }
        }

        public void Shutdown()
        {
            Clear();
            m_RenderInfo = null;
        }
    }
}
