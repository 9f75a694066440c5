/*
 * Moves Kirby each frame. The arrow keys walk him, turning him to face the way he goes and
 * stepping the walking frame on a timer; Space raises him, and otherwise he sinks back to the
 * floor. The animation and end timers live on the shared Instance, and Enter zeroes them. Once his
 * right side reaches the screen's width, a three-second countdown starts, input stops being read,
 * and Quit is set when the countdown runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Engine.Globals;
using Engine.Pattern;

namespace GameJamA.Kirby
{
    /// <summary>
    /// Kirby walks to the right edge; Space puffs him up and lifts him, and he sinks back to the
    /// floor.
    /// </summary>
    public class CStatePlay : CState<Kirby>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        // The sheet Kirby/Kirby holds FrameCount walking frames of FrameSize, side by side.
        private const int FrameSize = 48;
        private const int FrameCount = 4;
        private const float FrameTime = 0.1f;
        public const float FloorY = 600;
        private const float WalkSpeed = 150.0f;
        private const float Lift = 60.0f;
        private const float SinkSpeed = 80.0f;

        private int m_iFrame;
        private float m_fFrameTimer;
        private float m_fQuitTimer;

        public override void Enter(Kirby owner)
        {
            m_iFrame = 0;
            m_fFrameTimer = 0;
            m_fQuitTimer = 0;
        }

        /// <summary>
        /// Cuts frame iFrame out of the horizontal strip. For example, frame 2 is the 48-by-48
        /// square that starts at x 96.
        /// </summary>
        public static Rectangle Frame(int iFrame)
        {
            return new Rectangle(iFrame * FrameSize, 0, FrameSize, FrameSize);
        }

        public override void Execute(Kirby owner, float fElapsedTime)
        {
            // While the end countdown runs, nothing else updates. Quit turns true on the frame the
            // timer drops to zero or below.
            if (m_fQuitTimer > 0)
            {
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            SpriteEx kirby = owner.m_Kirby;
            Vector2 vPosition = kirby.Position;
            float fWalk = 0;
            // Left takes precedence when both arrows are held.
            if (Engine.Input.Input.IsDown(Keys.Left))
            {
                fWalk = -WalkSpeed;
                kirby.SetSpriteEffect(SpriteEffects.FlipHorizontally);
            }
            else if (Engine.Input.Input.IsDown(Keys.Right))
            {
                fWalk = WalkSpeed;
                kirby.SetSpriteEffect(SpriteEffects.None);
            }
            // The frame only advances while he walks, so standing still keeps the last frame. The
            // timer resets to zero instead of carrying the extra time over.
            if (fWalk != 0)
            {
                m_fFrameTimer += fElapsedTime;
                if (m_fFrameTimer >= FrameTime)
                {
                    m_fFrameTimer = 0;
                    // The modulo wraps the frame from 3 back to 0.
                    m_iFrame = (m_iFrame + 1) % FrameCount;
                    kirby.SetSourceRect(Frame(m_iFrame));
                }
            }
            // Only the left edge is clamped; reaching the right edge ends the game instead.
            vPosition.X = MathHelper.Max(0, vPosition.X + fWalk * fElapsedTime);

            if (Engine.Input.Input.Down(Keys.Space))
            {
                // Each frame in which Input.Down reports Space lifts him a fixed 60 pixels, not
                // scaled by elapsed time. Y is clamped at 0, the top of the screen.
                vPosition.Y = MathHelper.Max(0, vPosition.Y - Lift);
            }
            else
            {
                // Sinking is scaled by time, e.g. 80 × 0.5 s = 40 pixels, and stops at FloorY.
                vPosition.Y = MathHelper.Min(FloorY, vPosition.Y + SinkSpeed * fElapsedTime);
            }
            // Puffed up while he floats.
            kirby.Scale = new Vector2(vPosition.Y < FloorY ? 1.3f : 1.0f);
            kirby.Position = vPosition;

            // Adds FrameSize to get his right side and ignores the 1.3 puffed scale.
            if (vPosition.X + FrameSize >= Globals.Width)
            {
                m_fQuitTimer = 3.0f;
            }
        }
    }
}
