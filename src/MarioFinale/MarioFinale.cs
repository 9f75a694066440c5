/*
 * Runs the Mario finale as a BaseGame that passes each frame to a state machine bound to this
 * instance and returns false once Quit is set. The nested MarioObject walks a sprite to the right
 * at 300 units per second, cycling eight walk textures, until its x position reaches 400. It then
 * counts down a seven-second timer and reports IsOffScreen once that runs out. The background
 * sprite and the MarioObject instance are public fields left for other code to set.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Engine.Pattern;
using Engine.Input;
using Engine.Rendering;

namespace GameJamA.MarioFinale 
{
    public class MarioFinale : BaseGame
    {
        bool m_bQuit;
        public bool Quit { get { return m_bQuit; } set { m_bQuit = value; } }

        public CSprite m_Background = null;

        CStateMachine<MarioFinale> m_StateMachine;
        public CStateMachine<MarioFinale> StateMachine { get { return m_StateMachine; } }

        public class MarioObject
        {
            public string m_strName;
            public CSprite m_Sprite, m_pFlag;
            /// <summary>
            /// Velocity starts at 300 on x, so from x = 0 Mario reaches 400 after about 1.33
            /// seconds of updates.
            /// </summary>
            public Vector2 m_vPosition, m_vVelocity = new Vector2(300, 0);

            /// <summary>
            /// Seconds to wait once Mario stops; it only counts down after x reaches 400.
            /// </summary>
            private float fTimer = 7;
            private float fAnimTimer;
            private int iAnimIndex = 1;
            private bool bFinished = false;

            private List<Rectangle> m_rBlocks = new List<Rectangle>();

            public bool IsOffScreen()
            {
                return bFinished;
            }
            public void SetBlocks(List<Rectangle> rBlocks)
            {
                m_rBlocks = rBlocks;
            }
            public void Update(float fTimeSlice)
            {
                // Below x = 400 Mario moves and animates; at or past it his position and texture
                // stop changing while the timer runs.
                if (m_vPosition.X < 400)
                {
                    m_vPosition += m_vVelocity * fTimeSlice;
                    UpdateAnims(fTimeSlice);
                    m_Sprite.Position = m_vPosition;
                }
                else
                {
                    fTimer -= fTimeSlice;
                    if (fTimer <= 0)
                    {
                        bFinished = true;
                    }
                }
            }
            private void UpdateAnims(float fTimeSlice)
            {
                fAnimTimer += fTimeSlice;
                // Frames advance every 0.07 seconds. Resetting to 0 instead of subtracting drops
                // the leftover time, so a 0.1-second slice still advances only one frame.
                if (fAnimTimer >= .07)
                {
                    fAnimTimer = 0;
                    ++iAnimIndex;
                    // The index starts at 1, so the first change shows walk2; after walk8 it wraps
                    // back to walk1.
                    if (iAnimIndex > 8)
                    {
                        iAnimIndex = 1;
                    }
                    m_Sprite.SetTexture("mario/walk" + iAnimIndex);
                }
            }
        }

        public MarioObject m_MarioObj;

        public MarioFinale()
        {
            m_StateMachine = new CStateMachine<MarioFinale>(this);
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

        public override bool Update(float fElapsedTime)
        {
            m_StateMachine.Update(fElapsedTime);

            if (m_bQuit)
            {
                return false;
            }
            return true;
        }
    }
}
