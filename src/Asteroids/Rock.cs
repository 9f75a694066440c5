/*
 * Moves a sprite-backed rock in a straight line each update and wraps it to the opposite side once
 * it leaves a background sprite's area. The constructor picks a random per-update step. getBounds
 * builds a box centred on the sprite position and scaled by the sprite's scale, and intesectsWith
 * tests against that box.
 */
using Microsoft.Xna.Framework;
using Engine.Rendering;
using Engine.Helper;



namespace GameJamA.Asteroids
{
    public class Rock
    {
        /// <summary>
        /// Per-update step in pixels, added to the position once per update call without any time
        /// scaling.
        /// </summary>
        float _x_dir;
        float _y_dir;

        public CSprite _spr = new CSprite();

        public Rock() {
            newDirection();
        }

        public void newDirection()
        {
            // Maps RandFloat's result v to v * 4 - 2, so 0 gives -2 and 1 gives 2.
            _x_dir = Engine.Helper.MathHelper.RandFloat() * 4 - 2;
            _y_dir = Engine.Helper.MathHelper.RandFloat() * 4 - 2;
        }

        public void update(CSprite _bkg)
        {
            // Half the unscaled texture size, so the rock wraps only after it has fully left the
            // background.
            float _x_corr = _spr.Texture.Width / 2;
            float _y_corr = _spr.Texture.Height / 2;

            // The position is treated as the sprite's centre, matching getBounds.
            _spr.Position = new Vector2(_spr.Position.X + _x_dir,_spr.Position.Y + _y_dir);

            // With a 64-wide texture, X below -32 jumps to background width + 32, so the rock
            // re-enters from the right.
            if (_spr.Position.X < -_x_corr)
            {
                _spr.Position = new Vector2(_bkg.Texture.Width + _x_corr, _spr.Position.Y);
            }
            else if (_spr.Position.X > _bkg.Texture.Width + _x_corr)
            {
                _spr.Position = new Vector2(-_x_corr, _spr.Position.Y);
            }

            if (_spr.Position.Y < -_y_corr)
            {
                _spr.Position = new Vector2(_spr.Position.X, _bkg.Texture.Height + _y_corr);
            }
            else if (_spr.Position.Y > _bkg.Texture.Height + _y_corr)
            {
                _spr.Position = new Vector2(_spr.Position.X, -_y_corr);
            }
        }

        public Rectangle getBounds()
        {
            float sprite_width = _spr.Texture.Width * _spr.Scale.X;
            float sprite_height = _spr.Texture.Height * _spr.Scale.Y;

            // Example: a width of 64 and scale 0.5 give 32, and X 100 then gives a left edge of
            // 84.
            return new Rectangle((int)(_spr.Position.X - (sprite_width / 2)), (int)(_spr.Position.Y - (sprite_height / 2)), (int)sprite_width, (int)sprite_height);
        }

        public bool intesectsWith(Rectangle r)
        {
            return getBounds().Intersects(r);
        }
    }
}
