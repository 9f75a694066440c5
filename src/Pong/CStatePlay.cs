/*
 * Plays Pong each frame. The player moves the left paddle with the arrow keys, and the computer
 * paddle tracks the ball at a capped speed. The ball moves, bounces off the top, bottom and
 * paddles, and scores when it leaves either side, after which it is served again from the centre.
 * Scores and ball velocity live on the shared Instance, and Enter resets them and serves. When a
 * side reaches three points, the final note is chosen and a three-second countdown runs before
 * Quit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Engine.Globals;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.Pong
{
    /// <summary>
    /// The first to 3 points wins; the computer's paddle is slower than the ball can climb, so it
    /// can miss.
    /// </summary>
    public class CStatePlay : CState<Pong>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        private const float PlayerSpeed = 400.0f;
        private const float ComputerSpeed = 220.0f;
        private const int WinningPoints = 3;

        private Vector2 m_vBallVelocity;
        private int m_iPlayerPoints;
        private int m_iComputerPoints;
        private float m_fQuitTimer;

        public override void Enter(Pong owner)
        {
            m_iPlayerPoints = 0;
            m_iComputerPoints = 0;
            m_fQuitTimer = 0;
            Serve(owner);
        }

        /// <summary>
        /// The ball starts from the centre towards either side, at a constant speed of 450.
        /// </summary>
        private void Serve(Pong owner)
        {
            Rectangle ball = owner.m_Ball.Bounds;
            owner.m_Ball.Position = new Vector2((Globals.Width - ball.Width) / 2, (Globals.Height - ball.Height) / 2);
            // The velocity has length 450 because cos² + sin² = 1. For example, a random 0.75
            // gives an angle of 0.35 radians and a velocity of about (±423, 154).
            float fAngle = (Engine.Helper.MathHelper.RandFloat() - 0.5f) * 1.4f;
            float fSide = Engine.Helper.MathHelper.RandFloat() < 0.5f ? -1 : 1;
            m_vBallVelocity = new Vector2(fSide * (float)Math.Cos(fAngle), (float)Math.Sin(fAngle)) * 450.0f;
        }

        private static void MovePaddle(CSprite paddle, float fDistance)
        {
            // Keeps the paddle's top between 0 and the screen height minus the paddle's texture
            // height.
            float fY = MathHelper.Clamp(paddle.Position.Y + fDistance, 0, Globals.Height - paddle.Texture.Height);
            paddle.Position = new Vector2(paddle.Position.X, fY);
        }

        public override void Execute(Pong owner, float fElapsedTime)
        {
            if (m_fQuitTimer > 0)
            {
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            if (Engine.Input.Input.IsDown(Keys.Up))
            {
                MovePaddle(owner.m_Player, -PlayerSpeed * fElapsedTime);
            }
            if (Engine.Input.Input.IsDown(Keys.Down))
            {
                MovePaddle(owner.m_Player, PlayerSpeed * fElapsedTime);
            }

            Rectangle ball = owner.m_Ball.Bounds;
            Rectangle computer = owner.m_Computer.Bounds;
            float fOffset = ball.Center.Y - computer.Center.Y;
            float fStep = ComputerSpeed * fElapsedTime;
            // The step is clamped to ±fStep, so at 1/60 s the computer moves at most about 3.7
            // pixels toward the ball's centre.
            MovePaddle(owner.m_Computer, MathHelper.Clamp(fOffset, -fStep, fStep));

            owner.m_Ball.Position += m_vBallVelocity * fElapsedTime;
            ball = owner.m_Ball.Bounds;
            if (ball.Top < 0)
            {
                // Setting the sign rather than negating it stops the ball from flipping back and
                // forth while it still overlaps an edge or a paddle over several frames.
                m_vBallVelocity.Y = Math.Abs(m_vBallVelocity.Y);
            }
            else if (ball.Bottom > Globals.Height)
            {
                m_vBallVelocity.Y = -Math.Abs(m_vBallVelocity.Y);
            }
            // The player paddle is tested first, and the else means the ball rebounds off at most
            // one paddle per frame.
            if (ball.Intersects(owner.m_Player.Bounds))
            {
                m_vBallVelocity.X = Math.Abs(m_vBallVelocity.X);
            }
            else if (ball.Intersects(owner.m_Computer.Bounds))
            {
                m_vBallVelocity.X = -Math.Abs(m_vBallVelocity.X);
            }

            // A point counts only once the ball is wholly past an edge; Serve then recentres the
            // ball.
            if (ball.Right < 0)
            {
                ++m_iComputerPoints;
                Serve(owner);
            }
            else if (ball.Left > Globals.Width)
            {
                ++m_iPlayerPoints;
                Serve(owner);
            }

            // This is checked after scoring, so the winning point starts the end countdown in the
            // same frame.
            if (m_iPlayerPoints == WinningPoints || m_iComputerPoints == WinningPoints)
            {
                owner.m_FinalNote.SetTexture(m_iPlayerPoints == WinningPoints ? "Textures/Success" : "Textures/Failure");
                m_fQuitTimer = 3.0f;
            }
        }
    }
}
