/*
 * Runs a short side-scrolling stage as a BaseGame. The game object owns a state machine that
 * starts in CStateLoad on Init and is stepped on every Update, which reports false once Quit is
 * set. MarioObject holds the player's physics and is driven by its own Update, which takes a Mario
 * context for the theme sound ID. Each update turns arrow and Space input into velocity, adds a
 * fixed gravity step, moves and clamps the player, resolves collisions against the rectangles
 * given through SetBlocks, and switches to a scripted outro once the player passes the goal X.
 * BlockObject only carries a block's name, sprite and position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Engine.Pattern;
using Engine.Rendering;
using Engine.Sound;
using Engine.Input;
using Engine.Event;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


namespace GameJamA.Mario
{
    public class Mario : BaseGame
    {
        public CSprite m_Success;
        public List<BlockObject> m_lBlocks = new List<BlockObject>();

        #region Private Members
        private bool m_bQuit = false;
        public CSprite m_Background;
        /// <summary>
        /// Built in the constructor with this game as its owner, so it is set before Init or Update
        /// can run.
        /// </summary>
        private CStateMachine<Mario> m_StateMachine;

        public CSoundID m_ThemeID;
        public MarioObject m_MarioObj;

        #endregion

        #region Public Functions
        public CStateMachine<Mario> StateMachine
        {
            get { return m_StateMachine; }
        }
        public bool Quit
        {
            get { return m_bQuit; }
            set { m_bQuit = value; }
        }
        public Mario()
        {
            m_StateMachine = new CStateMachine<Mario>(this);
        }

        public override bool Init()
        {
            m_StateMachine.ChangeState(CStateLoad.Instance);
            return true;
        }

        public override bool Destroy()
        {
            return true;
        }

        /// <summary>
        /// The state machine is stepped before Quit is read, so a state that sets Quit during this
        /// update ends the game in the same frame.
        /// </summary>
        public override bool Update(float fElapsedTime)
        {
            m_StateMachine.Update(fElapsedTime);

            if (m_bQuit)
            {
                return false;
            }
            return true;
        }

        public class MarioObject
        {
            public String m_strName;
            public CSprite m_Sprite;
            public CSprite m_pFlag;
            public Vector2 m_vPosition;
            public Vector2 m_vVelocity = new Vector2(0.0f, 0.0f);
            private int m_iMinXPos = 0;
            /// <summary>
            /// Floor line for the player's top-left Y; with the 56-pixel hitbox the feet rest at
            /// 709.
            /// </summary>
            private int m_iMaxY = 653;
            private float m_fXVelocity = 260.0f;
            private float m_fShootYVel = -350f; // Use This for higher jump
            /// <summary>
            /// Added to the vertical velocity once per update and not scaled by the time slice, so
            /// fall speed depends on the update rate; from a -350 jump the player starts falling
            /// after 23 updates (350 / 15.5 ≈ 22.6).
            /// </summary>
            private float m_fDeclYVel = 15.50f;
            private  int m_iMaxXPos = 800;
            private bool bLanded = true;
            /// <summary>
            /// Stays true while Space is held, so holding it through a landing does not start a
            /// second jump.
            /// </summary>
            private  bool bBuffedInput = false;
            /// <summary>
            /// Cleared once the sprite passes X 670 and never set again, so left movement stays off
            /// from then on.
            /// </summary>
            private bool bLoLLetThemGoBackward = true;
            private  int iAnimIndex = 1;

            private bool bHitGoal = false; //Player has won the game

            private float fAnimTimer = 0;

            /// <summary>
            /// SetBlocks stores the caller's list itself, so later changes to that list are seen
            /// here.
            /// </summary>
            List<Rectangle> m_rBlocks = new List<Rectangle>();
            /// <summary>
            /// Reads the sprite position, which is copied from m_vPosition only at the end of
            /// Update or PlayOuttro.
            /// </summary>
            public bool IsOffScreen()
            {
                if (m_Sprite.Position.X > 1024)
                {
                    return true;
                }
                return false;
            }

            public void SetBlocks(List<Rectangle> rBlocks)
            {
                m_rBlocks = rBlocks;
            }
            /// <summary>
            /// Steps run in a fixed order: input, gravity, move, clamp, goal test, block
            /// collisions, animation, then sprite sync. Once the goal is hit, every later call goes
            /// straight to PlayOuttro and returns.
            /// </summary>
            public void Update(Mario context, float fTimeSlice)
            {
                
                
                if(!bHitGoal)
                {
                    // Input For RL
                    if (Input.IsDown(Keys.Left) && bLoLLetThemGoBackward)
                    {
                        m_vVelocity.X = m_fXVelocity * -1.0f;
                    }
                    else if (Input.IsDown(Keys.Right))
                    {
                        m_vVelocity.X = m_fXVelocity;
                    }
                    else
                    {
                        m_vVelocity.X = 0.0f;
                    }
                    
                    // A jump needs the player landed and Space released since the last jump; the
                    // buffer flag clears only in an update where Space is up.
                    if (Input.IsDown(Keys.Space) && bLanded && !bBuffedInput)
                    {
                        CSoundManager.Instance.PlaySound("Mario/Mario Jump", false);
                        bBuffedInput = true;
                        m_vVelocity.Y = m_fShootYVel;
                        bLanded = false;
                    }
                    if (!Input.IsDown(Keys.Space))
                    {
                        bBuffedInput = false;
                    }
                }
                else
                {
                    PlayOuttro(fTimeSlice);
                    return;
                }
                // Gravity applies even while landed; the block or floor check then pulls the
                // player back up and zeroes the vertical velocity.
                m_vVelocity.Y += m_fDeclYVel;


                m_vPosition += m_vVelocity * fTimeSlice;


                if (m_vPosition.X < m_iMinXPos)
                {
                    m_vPosition.X = m_iMinXPos;
                }
                // Passing X 800 counts as reaching the pole: the player is clamped there, the theme
                // gives way to the win music and "Win" is dispatched once; the outro starts on the
                // next update.
                if(m_vPosition.X > m_iMaxXPos)
                {
                    CSoundManager.Instance.StopSound(context.m_ThemeID);
                    CSoundManager.Instance.PlaySound("Mario/Win Stage", false);
                    CEventSystem.Instance.Dispatch("Win");
                    CSoundManager.Instance.PlaySound("Mario/Pole", false);
                    m_Sprite.SetTexture("mario/sliding_on_pole");
                    m_vPosition.X = m_iMaxXPos;
                    iAnimIndex = 0;
                    bHitGoal = true;
                }

                // Each block is tested against the already moved position. The floor clamp lives
                // inside CheckColision, so it runs only when there is at least one block.
                for (int i = 0; i < m_rBlocks.Count(); i++)
                {
                    CheckColision(m_rBlocks[i]);
                }

                // Walk frames advance only while moving sideways; standing still keeps the current
                // texture.
                if (m_vVelocity.X != 0)
                {
                    UpdateAnims(fTimeSlice);
                }

                m_Sprite.Position = m_vPosition;
                if (m_Sprite.Position.X > 670)
                {
                    bLoLLetThemGoBackward = false;
                }
            }

            /// <summary>
            /// Uses a fixed 43 by 56 hitbox with its top-left at the player position. On overlap it
            /// either pushes the player sideways or lands them on top; without overlap it clamps to
            /// the floor. Example: with the player at X 100 (center 121) and a block at X 130,
            /// width 50 (center 155), the side push sets X to 130 - 43 = 87.
            /// </summary>
            public void CheckColision( Rectangle rBlockRect)
            {
                Rectangle rPlayerRect;
                rPlayerRect = new Rectangle();
                rPlayerRect.X = (int)m_vPosition.X;
                rPlayerRect.Y = (int)m_vPosition.Y;
                rPlayerRect.Width = 43;
                rPlayerRect.Height = 56;

                if (IsCollision(rPlayerRect, rBlockRect))
                {                
                // The first test pushes the player back out to the block's nearer side when they
                // are below its top or rising into it, so jumping into a block's side or underside
                // is handled as a horizontal bump, not a landing.
                if ((rPlayerRect.X + rPlayerRect.Width > rBlockRect.X && rPlayerRect.Y > rBlockRect.Y) || (rPlayerRect.X + rPlayerRect.Width > rBlockRect.X && m_vVelocity.Y < 0.0f))
                    {
                        m_vPosition.X = rPlayerRect.Center.X < rBlockRect.Center.X ? rBlockRect.X - rPlayerRect.Width : rBlockRect.Right;
                        m_vVelocity.X = 0.0f;
                    }
                else if(rPlayerRect.X + rPlayerRect.Width > rBlockRect.X && rPlayerRect.Y + rPlayerRect.Height > rBlockRect.Y && m_vVelocity.Y > 0.0f) // Land On Block
                    {
                        bLanded = true;
                        m_vPosition.Y = rBlockRect.Y - rPlayerRect.Height;
                        m_vVelocity.Y = 0.0f;
                    }
                }
                else
                {
                    if(m_vPosition.Y > m_iMaxY)
                    {
                        bLanded = true;
                        m_vPosition.Y = m_iMaxY;
                        m_vVelocity.Y = 0.0f;
                    }
                }
            }
            private bool IsCollision(Rectangle RectOne, Rectangle RectTwo)
            {
                return RectOne.Intersects(RectTwo);
            }


            /// <summary>
            /// Works in two phases. While above the floor, the player slides down at 300 per second
            /// and the flag moves by the same step; at 60 updates per second that is 5 pixels per
            /// update. At the floor, the player is pinned to m_iMaxY and walks right at 100 per
            /// second with the walk animation.
            /// </summary>
            private void PlayOuttro(float fTimeSlice)
            {
                if(m_vPosition.Y < m_iMaxY)
                {
                    m_vVelocity.Y = 300.0f;
                    m_vVelocity.X = 0.0f;
                    m_pFlag.Position += m_vVelocity * fTimeSlice;
                }
                else 
                {
                    UpdateAnims(fTimeSlice);
                    m_vPosition.Y = m_iMaxY;
                    m_vVelocity.Y = 0.0f;
                    m_vVelocity.X = 100.0f;
                }
                
                m_vPosition += m_vVelocity * fTimeSlice;
                m_Sprite.Position = m_vPosition;

            }

            private void UpdateAnims(float fTimeSlice)
            {
                fAnimTimer += fTimeSlice;

                // Switches frame every 0.07 seconds, cycling walk1 to walk8; leftover time is
                // dropped on reset. After the goal the index is 0, so the first outro frame is
                // walk1.
                if (fAnimTimer >= 0.07)
                {
                    fAnimTimer = 0.0f;
                    iAnimIndex++;
                    if (iAnimIndex > 8)
                    {
                        iAnimIndex = 1;
                    }
                    m_Sprite.SetTexture("mario/walk" + iAnimIndex);
                }
            }
        }
        /// <summary>
        /// GetPosition has no access modifier, so it is private to this class.
        /// </summary>
        public class BlockObject
        {
            public String m_strName;
            public CSprite m_Sprite;
            public Vector2 m_vPosition;

            Vector2 GetPosition()
            {
                return m_vPosition;
            }
        }
        #endregion
    }
}
