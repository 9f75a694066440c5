/*
 * Runs a dig-to-the-top mini game. The DigDug game object owns a state machine, starts it in the
 * load state, and forwards each frame's update to it until Quit is set. PlayerObject moves over a
 * 32-column grid of cell sprites held in m_SpriteArray, hiding each cell it enters so the path
 * looks dug out. A winning upward move ends player control, stops the passed music, plays the win
 * sounds and shows a success sprite. After that the player sprite drifts right until IsOffScreen
 * reports it past X 1024.
 */
using System.Collections.Generic;
using Engine.Pattern;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Engine.Input;
using Engine.Rendering;
using Engine.Sound;
using GameJamA.JRPG;

namespace GameJamA.DigDug
{
    public class DigDug : BaseGame
    {
        public class PlayerObject
        {
            public Vector2 m_vPosition = new Vector2(512, 736);
            public Vector2 m_vVelocity = new Vector2(100, 0);
            public CSprite m_Sprite;
            public CSprite m_FinalNote = new CSprite();

            /// <summary>
            /// Cell index into m_SpriteArray, laid out as row * 32 + column; the start is row 23,
            /// column 16, which is 752.
            /// </summary>
            public int iCurrentIndex = 32 * 23 + 16;
            public List<CSprite> m_SpriteArray = new List<CSprite>();
            /// <summary>
            /// Cleared by the winning upward move; after that Update ignores keys and only drifts
            /// the sprite.
            /// </summary>
            private bool bPlayerControll = true;

            public bool IsOffScreen()
            {
                if (m_Sprite.Position.X > 1024)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Each pressed arrow key is checked in turn, so one call can move the player several
            /// cells. Every move hides the new cell's sprite, and the player sprite is then snapped
            /// to that cell's position.
            /// </summary>
            public void Update(float fTimeSlice, CSoundID music)
            {
                if (bPlayerControll)
                {
                    if (Input.Down(Keys.Left))
                    {
                        // Column 0 is the left edge: 64 % 32 is 0, so there is no left move from
                        // index 64.
                        if (iCurrentIndex % 32 != 0)
                        {
                            iCurrentIndex--;
                            m_SpriteArray[iCurrentIndex].Visible = false;
                        }

                        m_Sprite.SetTexture(@"DigDug/PlayerRight");
                    }
                    if (Input.Down(Keys.Right))
                    {
                        if ((iCurrentIndex >= 0) && (iCurrentIndex < 768))
                        {
                            // Stops at column 31: from index 95, 96 % 32 is 0, so the move is
                            // refused instead of wrapping to the next row.
                            if (((iCurrentIndex + 1) % 32) != 0)
                            {
                                iCurrentIndex++;
                                m_SpriteArray[iCurrentIndex].Visible = false;
                            }
                        }

                        m_Sprite.SetTexture(@"DigDug/PlayerLeft");
                    }
                    if (Input.Down(Keys.Up))
                    {
                        if ((iCurrentIndex >= 0) && (iCurrentIndex < 768))
                        {
                            // A plain move needs a target above 64. From 100 the target 68 moves
                            // normally, while from 96 the target 64 takes the winning branch.
                            if ((iCurrentIndex - 32) > 64)
                            {
                                iCurrentIndex -= 32;
                                m_SpriteArray[iCurrentIndex].Visible = false;
                            }
                            else
                            {
                                CRenderingManager.Instance.AddRenderable(m_FinalNote, CRenderingManager.ELAYERS.ELAYERS_FRONT);

                                m_FinalNote.Position = new Vector2(100, 0);
                                m_FinalNote.SetTexture("Textures/Success");
                                m_FinalNote.Visible = true;
                                iCurrentIndex -= 32;

                                bPlayerControll = false;
                                if (CSoundManager.Instance.IsPlaying(music))
                                {
                                    CSoundManager.Instance.StopSound(music);
                                }
                                CSoundManager.Instance.PlaySound("DigDug/DigDugWinner", false);
                                CSoundManager.Instance.PlaySound("JRPG/deception_7", false);
                            }
                        }

                        m_Sprite.SetTexture(@"DigDug/PlayerUp");
                    }
                    if (Input.Down(Keys.Down))
                    {
                        if ((iCurrentIndex >= 0) && (iCurrentIndex < 768))
                        {
                            // Stops at the bottom row: the grid holds 24 rows, 768 cells, so any
                            // target of 768 or more is refused.
                            if ((iCurrentIndex + 32) < 768)
                            {
                                iCurrentIndex += 32;
                                m_SpriteArray[iCurrentIndex].Visible = false;
                            }
                        }

                        m_Sprite.SetTexture(@"DigDug/PlayerDown");
                    }
                    m_Sprite.Position = m_SpriteArray[iCurrentIndex].Position;

                    // On the frame control is lost, this replaces the up texture set above with
                    // PlayerLeft, the texture kept while drifting.
                    if (bPlayerControll == false)
                    {
                        m_Sprite.SetTexture(@"DigDug/PlayerLeft");
                    }
                }
                else
                {
                    // After the win, the sprite leaves the grid along X at 100 per unit of
                    // fTimeSlice.
                    m_Sprite.Position += m_vVelocity * fTimeSlice;
                }
            }
        }

        // The State Machine - Attached as a member of this class.
        private CStateMachine<DigDug> m_StateMachine;

        // Accessor for the state machine.
        public CStateMachine<DigDug> StateMachine
        {
            get { return m_StateMachine; }
        }

        // Flag which if set to true will quit the game!
        private bool m_bQuit = false;
        // Player object
        public PlayerObject m_Player = new PlayerObject();
        public CSoundID m_Music;

        public bool Quit
        {
            get { return m_bQuit; }
            set { m_bQuit = value; }
        }

        public DigDug()
        {
            // Created with this game as its owner, so it exists before Init asks it to change
            // state.
            m_StateMachine = new CStateMachine<DigDug>(this);
        }

        public override bool Init()
        {
            // Load Initial scene
            m_StateMachine.ChangeState(CStateLoad.Instance);

            return true;
        }

        public override bool Destroy()
        {
            return true;
        }

        public override bool Update(float fElapsedTime)
        {
            // All per-frame logic runs in the current state; this method only reports whether the
            // loop should continue.
            m_StateMachine.Update(fElapsedTime);

            // if the Quit flag has been set then return false to end the game loop!
            if (m_bQuit)
            {
                return false;
            }

            return true;
        }
    }
}
