/*
 * Runs one Asteroids frame per Execute: rocks move, arrow keys turn and thrust the ship, Space
 * fires, shots move and either expire or destroy a rock they touch, and the round ends on no rocks
 * left (success) or a rock touching the ship (failure). Ship and shots wrap across the
 * background's edges through Wrap. The shot list, ship velocity and quit timer live on the shared
 * Instance and are reset by Enter. Once End starts the timer, each frame only counts it down and
 * sets Quit when it runs out.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.Asteroids
{
    public class CStatePlay : CState<Asteroids>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        /// <summary>
        /// Radians per second, since Rotation feeds Math.Sin and Math.Cos.
        /// </summary>
        private const float TurnSpeed = 4.0f;
        /// <summary>
        /// Velocity gained per second of holding Up; nothing slows the ship, so it keeps all it
        /// gains.
        /// </summary>
        private const float Thrust = 300.0f;
        private const float ShotSpeed = 600.0f;
        /// <summary>
        /// Seconds a shot lasts unless it hits a rock first.
        /// </summary>
        private const float ShotLife = 1.0f;

        private class Shot
        {
            public CSprite m_Sprite;
            public Vector2 m_vVelocity;
            public float m_fLife;
        }

        private List<Shot> m_Shots = new List<Shot>();
        private Vector2 m_vShipVelocity;
        private float m_fQuitTimer;

        public override void Enter(Asteroids owner)
        {
            m_Shots.Clear();
            m_vShipVelocity = Vector2.Zero;
            m_fQuitTimer = 0;
        }

        /// <summary>
        /// Wraps like Rock.update: once fully off one side, onto the other.
        /// </summary>
        private static Vector2 Wrap(Vector2 vPosition, CSprite sprite, CSprite background)
        {
            // Both halves use integer division, so a 33-wide sprite gets 16. The wrap period is
            // the background plus one sprite size: with width 1024 and a 32-wide sprite, fWidth is
            // 1056, and X = 1041 maps to (1057 % 1056 + 1056) % 1056 - 16 = -15, just off the left
            // edge.
            float fHalfWidth = sprite.Texture.Width / 2, fHalfHeight = sprite.Texture.Height / 2;
            float fWidth = background.Texture.Width + 2 * fHalfWidth, fHeight = background.Texture.Height + 2 * fHalfHeight;
            // Adding fWidth after the first % keeps negative values positive, since C# % takes the
            // sign of the dividend: X = -20 gives (-4 % 1056 + 1056) % 1056 - 16 = 1036.
            vPosition.X = ((vPosition.X + fHalfWidth) % fWidth + fWidth) % fWidth - fHalfWidth;
            vPosition.Y = ((vPosition.Y + fHalfHeight) % fHeight + fHeight) % fHeight - fHalfHeight;
            return vPosition;
        }

        public override void Execute(Asteroids owner, float fElapsedTime)
        {
            // After End the world freezes: nothing moves and only the countdown runs.
            if (m_fQuitTimer > 0)
            {
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            foreach (Rock rock in owner.m_Rocks)
            {
                rock.update(owner.m_Background);
            }

            CSprite ship = owner.m_Ship;
            if (Engine.Input.Input.IsDown(Keys.Left))
            {
                ship.Rotation -= TurnSpeed * fElapsedTime;
            }
            if (Engine.Input.Input.IsDown(Keys.Right))
            {
                ship.Rotation += TurnSpeed * fElapsedTime;
            }
            // The ship's texture points up at rotation 0.
            Vector2 vHeading = new Vector2((float)Math.Sin(ship.Rotation), -(float)Math.Cos(ship.Rotation));
            if (Engine.Input.Input.IsDown(Keys.Up))
            {
                m_vShipVelocity += vHeading * Thrust * fElapsedTime;
            }
            // Thrust is added before the move, so it takes effect in the same frame.
            ship.Position = Wrap(ship.Position + m_vShipVelocity * fElapsedTime, ship, owner.m_Background);

            // Down is true only in the frame Space goes down, so holding it fires a single shot.
            if (Engine.Input.Input.Down(Keys.Space))
            {
                Shot shot = new Shot();
                // Shots start at the ship's centre and use only the heading, not the ship's own
                // velocity.
                shot.m_Sprite = CStateLoad.CreateCentred("Asteroids/Shot", ship.Position);
                shot.m_vVelocity = vHeading * ShotSpeed;
                shot.m_fLife = ShotLife;
                m_Shots.Add(shot);
            }

            // Iterates a copy because shots are removed inside the loop.
            foreach (Shot shot in m_Shots.ToArray())
            {
                shot.m_Sprite.Position = Wrap(shot.m_Sprite.Position + shot.m_vVelocity * fElapsedTime, shot.m_Sprite, owner.m_Background);
                shot.m_fLife -= fElapsedTime;
                // Find returns the first rock in list order whose intesectsWith is true, so one
                // shot removes at most one rock.
                Rock hit = owner.m_Rocks.Find(rock => rock.intesectsWith(shot.m_Sprite.Bounds));
                if (hit != null)
                {
                    // Hidden as well as removed, since the rendering manager still holds the
                    // sprite and draws every visible one.
                    hit._spr.Visible = false;
                    owner.m_Rocks.Remove(hit);
                }
                if (hit != null || shot.m_fLife <= 0)
                {
                    shot.m_Sprite.Visible = false;
                    m_Shots.Remove(shot);
                }
            }

            if (owner.m_Rocks.Count == 0)
            {
                End(owner, "Textures/Success");
            }
            else if (owner.m_Rocks.Exists(rock => rock.intesectsWith(ship.Bounds)))
            {
                End(owner, "Textures/Failure");
            }
        }

        private void End(Asteroids owner, string note)
        {
            owner.m_FinalNote.SetTexture(note);
            // Three seconds of the note before Quit; the nonzero timer also makes Execute skip
            // play from the next frame on.
            m_fQuitTimer = 3.0f;
        }
    }
}
