/*
 * Hosts the Space Invaders minigame as a BaseGame whose play is carried by states run by a state
 * machine bound to this instance. Init places the final-note sprite at (100, 0) on the main game
 * screen layer and enters the load state. Update advances the current state and returns false once
 * Quit has been set. The cannon and shot sprites are public fields left for other code to fill,
 * only the alien list is created here, and Destroy changes the state to null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Engine.Pattern;
using Engine.Input;
using Engine.Rendering;

namespace GameJamA.SpaceInvaders 
{
    public class SpaceInvaders : BaseGame
    {
        bool m_bQuit;
        public bool Quit { get { return m_bQuit; } set { m_bQuit = value; } }

        CStateMachine<SpaceInvaders> m_StateMachine;
        public CStateMachine<SpaceInvaders> StateMachine { get { return m_StateMachine; } }
        public SpaceInvaders()
        {
            m_StateMachine = new CStateMachine<SpaceInvaders>(this);
        }
        public override bool Init()
        {
	        CRenderingManager.Instance.AddRenderable(m_FinalNote, CRenderingManager.ELAYERS.MAIN_GAME_SCREEN_LAYER);
	        m_FinalNote.Position = new Vector2(100, 0);

            m_StateMachine.ChangeState( CStateLoad.Instance );

            return true;
        }
        public override bool Destroy()
        {
            m_StateMachine.ChangeState(null);

            return true;
        }

        public CSprite m_FinalNote = new CSprite();
        public System.Collections.Generic.List<Alien> m_Aliens = new System.Collections.Generic.List<Alien>();
        public CSprite m_Cannon, m_Shot;

        public override bool Update(float fElapsedTime)
        {
            // Quit is read after the state update, so a Quit set during this frame affects this
            // same return value.
            m_StateMachine.Update(fElapsedTime);
            
            if (m_bQuit)
            {
                return false;
            }
            return true;
        }
    }
}
