/*
 * Hosts the Asteroids minigame as a BaseGame whose play is carried by states run by a state
 * machine bound to this instance. Init places the final-note sprite at (100, 0) on the main game
 * screen layer and enters the load state. Each Update advances the current state and then returns
 * false once Quit has been set. The background, ship and rock fields are public and left for other
 * code to fill, and Destroy changes the state to null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Engine.Pattern;
using Engine.Input;
using Engine.Rendering;

namespace GameJamA.Asteroids 
{
    public class Asteroids : BaseGame
    {
        bool m_bQuit;
        public bool Quit { get { return m_bQuit; } set { m_bQuit = value; } }

        CStateMachine<Asteroids> m_StateMachine;
        public CStateMachine<Asteroids> StateMachine { get { return m_StateMachine; } }
        public Asteroids()
        {
            // The machine is created in the constructor, before Init, so that Init can enter its
            // first state; it is given this game as its owner.
            m_StateMachine = new CStateMachine<Asteroids>(this);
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
        public CSprite m_Background, m_Ship;
        public System.Collections.Generic.List<Rock> m_Rocks = new System.Collections.Generic.List<Rock>();

        public override bool Update(float fElapsedTime)
        {
            m_StateMachine.Update(fElapsedTime);
            
            // Quit is read after the state update, so a Quit set during this frame makes this same
            // call return false.
            if (m_bQuit)
            {
                return false;
            }
            return true;
        }
    }
}
