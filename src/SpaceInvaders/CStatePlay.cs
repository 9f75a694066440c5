/*
 * Runs Space Invaders each frame. The cannon moves within the screen, and Space fires a shot when
 * none is visible. The shot climbs and kills the first live alien it touches, and every 0.3
 * seconds the formation takes a step. The game is won when every alien is killed and lost when a
 * live alien's bottom reaches the cannon's top. Either result goes through End, which sets the
 * final note and a three-second countdown before Quit. The timers and direction live on the shared
 * Instance, and Enter resets them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Engine.Globals;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.SpaceInvaders
{
    /// <summary>
    /// The formation steps sideways at a fixed interval and drops a row at the screen's edges; one
    /// shot at a time can be in flight.
    /// </summary>
    public class CStatePlay : CState<SpaceInvaders>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        private const float StepInterval = 0.3f;
        private const float CannonSpeed = 300.0f;
        private const float ShotSpeed = 600.0f;

        private float m_fStepTimer;
        private float m_fDirection;
        private float m_fQuitTimer;

        public override void Enter(SpaceInvaders owner)
        {
            m_fStepTimer = 0;
            m_fDirection = 1;
            m_fQuitTimer = 0;
        }

        public override void Execute(SpaceInvaders owner, float fElapsedTime)
        {
            if (m_fQuitTimer > 0)
            {
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            CSprite cannon = owner.m_Cannon;
            float fX = cannon.Position.X;
            // Holding both arrows leaves the cannon where it was.
            if (Engine.Input.Input.IsDown(Keys.Left))
            {
                fX -= CannonSpeed * fElapsedTime;
            }
            if (Engine.Input.Input.IsDown(Keys.Right))
            {
                fX += CannonSpeed * fElapsedTime;
            }
            cannon.Position = new Vector2(MathHelper.Clamp(fX, 0, Globals.Width - cannon.Texture.Width), cannon.Position.Y);

            CSprite shot = owner.m_Shot;
            if (Engine.Input.Input.Down(Keys.Space) && !shot.Visible)
            {
                // Centres the shot on the cannon, with its bottom on the cannon's top.
                shot.Position = new Vector2(cannon.Bounds.Center.X - shot.Texture.Width / 2, cannon.Position.Y - shot.Texture.Height);
                shot.Visible = true;
            }
            if (shot.Visible)
            {
                shot.Position -= new Vector2(0, ShotSpeed * fElapsedTime);
                // The shot hides once its bottom edge passes the top of the screen, which also
                // lets the cannon fire again.
                shot.Visible = shot.Position.Y + shot.Texture.Height > 0;
                foreach (Alien alien in owner.m_Aliens)
                {
                    // Testing shot.Visible inside the loop stops a single shot from killing more
                    // than one alien.
                    if (shot.Visible && alien.Sprite.Visible && !alien.IsKilled && alien.Sprite.Bounds.Intersects(shot.Bounds))
                    {
                        alien.Kill();
                        shot.Visible = false;
                    }
                }
            }

            m_fStepTimer += fElapsedTime;
            if (m_fStepTimer >= StepInterval)
            {
                // Subtracting the interval keeps the leftover time, so the steps stay evenly
                // spaced.
                m_fStepTimer -= StepInterval;
                Step(owner);
            }

            if (owner.m_Aliens.TrueForAll(alien => alien.IsKilled))
            {
                End(owner, "Textures/Success");
            }
            else if (owner.m_Aliens.Exists(alien => !alien.IsKilled && alien.Sprite.Bounds.Bottom >= cannon.Position.Y))
            {
                End(owner, "Textures/Failure");
            }
        }

        /// <summary>
        /// Hides the aliens killed since the last step, swaps the others' frames and moves the
        /// formation; at an edge it drops a row instead and turns.
        /// </summary>
        private void Step(SpaceInvaders owner)
        {
            // The bounds start inverted so that the first visible alien sets both of them.
            float fLeft = Globals.Width, fRight = 0;
            foreach (Alien alien in owner.m_Aliens)
            {
                if (alien.IsKilled)
                {
                    alien.Sprite.Visible = false;
                }
                alien.Update();
                // Only visible aliens decide where the formation's edges are.
                if (alien.Sprite.Visible)
                {
                    fLeft = MathHelper.Min(fLeft, alien.Sprite.Position.X);
                    fRight = MathHelper.Max(fRight, alien.Sprite.Bounds.Right);
                }
            }

            Vector2 vStep = new Vector2(16 * m_fDirection, 0);
            // For example, when moving right with the rightmost edge 10 pixels short of the
            // screen's width, a 16-pixel step would overshoot. The formation therefore drops 48
            // pixels instead, and the next step goes left.
            if (fLeft + vStep.X < 0 || fRight + vStep.X > Globals.Width)
            {
                vStep = new Vector2(0, 48);
                m_fDirection = -m_fDirection;
            }
            foreach (Alien alien in owner.m_Aliens)
            {
                // Hidden aliens move as well, so the grid keeps its shape.
                alien.Sprite.Position += vStep;
            }
        }

        private void End(SpaceInvaders owner, string note)
        {
            owner.m_FinalNote.SetTexture(note);
            m_fQuitTimer = 3.0f;
        }
    }
}
