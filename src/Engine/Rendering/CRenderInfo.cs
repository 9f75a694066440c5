/*
 * Carries the sprite batch and graphics device that DrawSelf draws with.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Engine.Rendering
{
    public class CRenderInfo
    {
        public SpriteBatch SpriteBatch;
        public GraphicsDevice GraphicsDevice;
    }
}
