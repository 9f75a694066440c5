/*
 * Draws a 2D renderable from a chosen region of a texture with a chosen flip effect, using the
 * rotation, anchor, scale and depth held by its CRenderable2D base. Callers set the texture,
 * source rectangle and effect through setters. Both draw entry points end in one SpriteBatch.Draw
 * call at the absolute position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Engine.Rendering;

namespace GameJamA.Kirby
{
    class SpriteEx : CRenderable2D
    {
        Texture2D m_Texture;
        Rectangle m_Source;
        SpriteEffects m_Effects;
        public override string InstanceTypeName()
        {
            return "SpriteEx";
        }
        public override void DrawSelf(CRenderInfo renderInfo)
        {
            DrawSelfWithParent(renderInfo);
        }
        public override void DrawSelfWithParent(CRenderInfo renderInfo)
        {
            // The tint is white, so the texture's own colors are drawn unchanged.
            renderInfo.SpriteBatch.Draw(m_Texture,
                AbsolutePosition,
                m_Source,
                Color.White,
                m_fRotation,
                m_vAnchorPosition,
                m_vScale,
                m_Effects,
                m_fDepth);
        }
        public void SetTexture(Texture2D tex)
        {
            m_Texture = tex;
        }
        public void SetSourceRect(Rectangle rect)
        {
            m_Source = rect;
        }
        public void SetSpriteEffect(SpriteEffects effect)
        {
            m_Effects = effect;
        }
    }
}
