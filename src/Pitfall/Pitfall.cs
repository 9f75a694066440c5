/*
 * Holds a Pitfall minigame whose state machine starts in the load state and is stepped every
 * frame. Update reports false once Quit is set. HarryObject walks in, runs, jumps, falls into the
 * pit or climbs down, all in per-frame physics. VineObject swings its animation and sweeps a
 * collision point. HarryObject.CheckCollision links the two by setting the vine's falling flag
 * when a pit jump meets that point.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using Engine.Rendering;
using Engine.Input;
using Engine.Pattern;
using Engine.Sound;

using Microsoft.Xna.Framework.Graphics;


namespace GameJamA.Pitfall
{
    public class Pitfall : BaseGame
    {
        /// <summary>
        /// Update returns false after any state sets this through Quit.
        /// </summary>
        private bool m_bQuit = false;
        private CStateMachine<Pitfall> m_StateMachine = null;

        public HarryObject m_Harry;
        public VineObject m_Vine;

        public CStateMachine<Pitfall> StateMachine
        {
            get { return m_StateMachine; }
        }

        public bool Quit
        {
            get { return m_bQuit; }
            set { m_bQuit = value; }
        }

        public CSprite m_FinalNote = new CSprite();

        public Pitfall()
            : base()
        {
            m_StateMachine = new CStateMachine<Pitfall>(this);
        }

        public override bool Init()
        {
            // The final note sits on the top layer at X 100.
            CRenderingManager.Instance.AddRenderable(m_FinalNote, CRenderingManager.ELAYERS.Top);
            m_FinalNote.Position = new Vector2(100.0f, 0.0f);
            // Play begins in the load state.
            m_StateMachine.ChangeState(CStateLoad.Instance);
            return true;
        }

        public override bool Destroy()
        {
            return true;
        }
        public override bool Update(float fElapsedTime)
        {
            m_StateMachine.Update(fElapsedTime);
            if (m_bQuit)
            {
                // False tells the caller this game has ended.
                return false;
            }
            return true;
        }

        public class HarryObject
        {
            /// <summary>
            /// Starts left of X 0; UpdateIntroEffect walks Harry in from here.
            /// </summary>
            public Vector2 m_vPosition = new Vector2(-75.0f, 365.0f);

            /// <summary>
            /// Point tested by CheckCollision, kept 50 right and 10 below the position at the end
            /// of each Update.
            /// </summary>
            public Vector2 m_vCollPosition = new Vector2(0.0f, 0.0f);

            public Vector2 m_vVelocity = new Vector2(0, 0);

            public float m_fXVelocity = 260.0f;
            public float m_fYVelocity = 260.0f;

            /// <summary>
            /// Added once per call, not scaled by the time slice, so the arc depends on how many
            /// calls are made.
            /// </summary>
            public float m_fGravity = 20.0f;
            /// <summary>
            /// Set to -500 for a jump and 100 for a pit fall, then raised by gravity on each call;
            /// from -500 it reaches 0 after 25 calls.
            /// </summary>
            public float m_fJumpVelocity = 0.0f;

            public bool m_bIsJumping = false;
            public bool m_bIsFalling = false;
            public bool m_bIsSwinging = false;
            public bool m_bMovingDown = false;
            /// <summary>
            /// Enables vine collision and the pit jump frames.
            /// </summary>
            public bool m_bPitJump = false;

            /// <summary>
            /// Makes the death sound play only once.
            /// </summary>
            public bool m_bplayOnce = true;



            private float m_fFrameTime = 0.115f;
            private float m_fAnimTimer = 0.0f;

            private int m_iSpriteIndex = 0;
            private int m_iAnimDir = 1;

            private int m_iJumpingIndex = 0;

            /// <summary>
            /// Ground Y for landing; climbing down lowers it from 365 to 410.
            /// </summary>
            public float m_fLowDepth = 365.0f;

            public List<string> SpriteNames = new List<string>();
            public List<string> JumpingSprites = new List<string>();

            public CSprite m_Sprite;

            public CSprite m_CollisionSprite;

            /// <summary>
            /// Walks right at half speed and returns true once X reaches 20. From X -75 at 130 px/s
            /// that takes about 0.73 s.
            /// </summary>
            public bool UpdateIntroEffect(float fTimeSlice)
            {
                UpdateAnims(fTimeSlice);
                m_vVelocity.X = m_fXVelocity / 2.0f;

                m_vPosition += (m_vVelocity) * fTimeSlice;
                m_Sprite.Position = m_vPosition;

                if (m_vPosition.X >= 20)
                {
                    return true;
                }
                return false;
            }



            /// <summary>
            /// Each call picks one of two paths. If Harry is climbing down, he only moves and
            /// lands. Otherwise, in order, the pit check runs, then walking, the jump start, the
            /// climb check, gravity, movement, landing and the death sound.
            /// </summary>
            public void Update(float fTimeSlice)
            {
                // The landing test always passes here, because m_bMovingDown is true, so Harry
                // always stops at the lowered depth.
                if (m_bMovingDown)
                {
                    m_vVelocity.X = m_fXVelocity;
                    UpdateAnims(fTimeSlice);
                    m_vVelocity.Y += m_fGravity;
                    m_vPosition += (m_vVelocity) * fTimeSlice;

                    if (m_vPosition.Y >= m_fLowDepth)
                    {
                        if ((m_vPosition.X < 300) || (m_vPosition.X > 660) || m_bMovingDown)
                        {
                            m_bIsJumping = false;
                            m_bIsFalling = false;
                            m_vPosition.Y = m_fLowDepth;
                        }
                    }
                    m_Sprite.Position = m_vPosition;
                    return;
                }
                else if ((m_vPosition.X >= 280) && (m_vPosition.X <= 660) && (m_bMovingDown == false) && (m_bIsSwinging == false) &&
                    !m_bIsJumping && !m_bIsFalling)
                {
                    // Walking onto X 280 to 660 while grounded drops Harry with a downward start
                    // of 100, flagged as a pit jump.
                    m_bPitJump = true;
                    m_fJumpVelocity = 100.0f;
                    m_bIsFalling = true;
                    m_iJumpingIndex = 0;
                }

                if (m_bIsJumping == false && m_bIsFalling == false)
                {
                    // Horizontal input is read only on the ground; in the air X velocity keeps its
                    // value from takeoff.
                    if (Input.IsDown(Keys.Right))
                    {
                        m_vVelocity.X = m_fXVelocity;
                        UpdateAnims(fTimeSlice);
                    }
                    else
                    {
                        m_vVelocity.X = 0.0f;
                        // Frame 0 is the standing pose; the walk cycle below never selects it.
                        m_Sprite.SetTexture(SpriteNames[0]);
                    }
                }
                else
                {
                    UpdateAnims(fTimeSlice);
                }

                // Space starts a jump only when not already jumping or falling, so holding it does
                // not restart the arc. Past X 200 the jump counts as a pit jump, which enables vine
                // collision and the pit animation.
                if (Input.IsDown(Keys.Space) && m_bIsJumping == false && m_bIsFalling == false)
                {
                    CSoundManager.Instance.PlaySound("Pitfall/pitfall_jump", false);
                    if (m_vPosition.X > 200.0f)
                    {
                        m_bPitJump = true;
                    }
                    // Upward start; negative Y is up.
                    m_fJumpVelocity = -500.0f;
                    m_bIsJumping = true;
                    m_iJumpingIndex = 0;
                    

                }

                // A grounded Harry between X 100 and 290 can press Down to climb down; this sets
                // the deeper landing Y, a sprite depth of 0.7 and plays the victory sound.
                if (m_bIsFalling == false && m_bIsJumping == false && m_vPosition.X < 290 && m_vPosition.X > 100)
                {
                    if (Input.IsDown(Keys.Down))
                    {
                        UpdateAnims(fTimeSlice);
                        m_vVelocity.Y = m_fYVelocity;
                        m_bMovingDown = true;
                        m_fLowDepth = 410.0f;
                        m_Sprite.Depth = 0.7f;
                        CSoundManager.Instance.PlaySound("Pitfall/pitfall_victory", false);
                    }
                }
                else
                {
                    // This branch also runs for a grounded Harry outside that range, where the
                    // landing check keeps clamping Y.
                    m_fJumpVelocity += m_fGravity;
                    m_vVelocity.Y = m_fJumpVelocity;
                }

                if (m_bMovingDown == false)
                {
                    // Gravity is added again on top of the jump velocity copied above, so vertical
                    // velocity is jump velocity + 20.
                    m_vVelocity.Y += m_fGravity;
                }

                m_vPosition += (m_vVelocity) * fTimeSlice;

                if (m_vPosition.Y >= m_fLowDepth)
                {
                    // Landing is refused between X 300 and 660, so over the pit Harry keeps falling
                    // below ground level.
                    if ((m_vPosition.X < 300) || (m_vPosition.X > 660) || m_bMovingDown)
                    {
                        m_bIsJumping = false;
                        m_bIsFalling = false;
                        m_vPosition.Y = m_fLowDepth;
                    }
                }
                
                // Y passes the landing depth only after a refused landing over the pit.
                if (m_vPosition.Y > m_fLowDepth && m_bplayOnce)
                {
                    m_bplayOnce = false;
                    CSoundManager.Instance.PlaySound("Pitfall/pitfall_death", false);
                }

                m_Sprite.Position = m_vPosition;
                m_vCollPosition.X = m_vPosition.X + 50;
                m_vCollPosition.Y = m_vPosition.Y + 10;
            }

            /// <summary>
            /// There are three modes. A plain jump shows SpriteNames[4]. A pit jump steps through
            /// JumpingSprites 1, 2, 3, 4, then holds 4, because index 4 is reset to 3 before each
            /// step. Walking cycles SpriteNames 1 to 4. Both lists need at least five entries.
            /// </summary>
            private void UpdateAnims(float fTimeSlice)
            {
                m_fAnimTimer += fTimeSlice;
                if (m_bIsJumping == true || m_bIsFalling == true)
                {
                    if (m_bPitJump == false)
                    {
                        m_Sprite.SetTexture(SpriteNames[4]);
                    }
                    else
                    {
                        if (m_fAnimTimer >= m_fFrameTime)
                        {
                            if (m_iJumpingIndex == 4)
                            {
                                m_iJumpingIndex = 3;
                            }

                            m_iJumpingIndex = m_iJumpingIndex + m_iAnimDir;
                            m_Sprite.SetTexture(JumpingSprites[m_iJumpingIndex]);

                            m_fAnimTimer = 0.0f;
                        }
                    }
                }
                else
                {
                    if (m_fAnimTimer >= m_fFrameTime)
                    {
                        if (m_iSpriteIndex == 4)
                        {
                            m_iSpriteIndex = 0;
                        }

                        m_iSpriteIndex = m_iSpriteIndex + m_iAnimDir;
                        m_Sprite.SetTexture(SpriteNames[m_iSpriteIndex]);

                        m_fAnimTimer = 0.0f;
                    }
                }
            }

            /// <summary>
            /// Only a pit jump can hit the vine. The X test needs just Harry's point plus 25 to
            /// reach the vine's X, with no upper X limit, while the Y ranges must overlap within
            /// 25. Example: Harry (390, 345) and vine (405, 350) give 415 &gt;= 405, 345 &lt;= 375
            /// and 370 &gt;= 350, so the vine falls.
            /// </summary>
            public void CheckCollision(VineObject Vine)
            {
                if (m_bPitJump == false)
                {
                    return;
                }
                Vector2 vVineCollisionPosition = Vine.m_vCollPosition;

                int iWidth = 25;
                int iHeight = 25;

                if (m_vCollPosition.X + iWidth >= vVineCollisionPosition.X &&
                   m_vCollPosition.Y <= vVineCollisionPosition.Y + iHeight &&
                   m_vCollPosition.Y + iHeight >= vVineCollisionPosition.Y)
                {
                    // Once set, Vine.Update only moves the vine down.
                    Vine.m_bFalling = true;
                }
            }
        }

        public class VineObject
        {
            /// <summary>
            /// Only X changes; Update sweeps it between 405 and 605 at 250 px/s, taking 0.8 s each
            /// way.
            /// </summary>
            public Vector2 m_vCollPosition = new Vector2(405.0f, 350.0f);

            public Vector2 m_vPosition = new Vector2(350.0f, 100.0f);

            /// <summary>
            /// Used only while falling; Y grows by gravity on each call.
            /// </summary>
            public Vector2 Velocity = new Vector2(260.0f, 260.0f);

            public Rectangle m_CollRect = new Rectangle();


            public List<string> SpriteNames = new List<string>();

            private float m_fFrameTime = 0.125f;
            private float m_fAnimTimer = 0.0f;

            private int m_iSpriteIndex = 0;
            private int m_iAnimDir = 1;
            private int m_iCollDir = 1;

            public CSprite m_Sprite;

            public CSprite m_CollisionSprite;

            public float m_fGravity = 20.0f;

            public bool m_bFalling = false;

            /// <summary>
            /// A falling vine returns early, which freezes both its animation and the collision
            /// sweep.
            /// </summary>
            public void Update(float fTimeSlice)
            {
                if (m_bFalling == true)
                {
                    Velocity.Y += m_fGravity;
                    m_Sprite.Position += Velocity * fTimeSlice;
                    return;
                }

                m_fAnimTimer += fTimeSlice;
                if (m_fAnimTimer >= m_fFrameTime)
                {
                    // Ping-pongs frames 1 to 6 then 5 to 0, so SpriteNames needs seven entries.
                    if (m_iSpriteIndex == 6)
                    {
                        m_iAnimDir = -1;
                    }
                    else if (m_iSpriteIndex == 0)
                    {
                        m_iAnimDir = 1;
                    }

                    m_iSpriteIndex = m_iSpriteIndex + m_iAnimDir;
                    m_Sprite.SetTexture(SpriteNames[m_iSpriteIndex]);

                    m_fAnimTimer = 0.0f;
                }

                // Bounds use <= and >=, so overshooting past 605 or below 405 still reverses the
                // sweep.
                if (m_vCollPosition.X <= 405)
                {
                    m_iCollDir = 1;
                }
                else if (m_vCollPosition.X >= 605)
                {
                    m_iCollDir = -1;
                }

                m_vCollPosition.X += m_iCollDir * fTimeSlice * 250.0f;
            }
        }


    }
}
