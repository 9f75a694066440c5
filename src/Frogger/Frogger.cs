/*
 * Hosts the Frogger minigame as a BaseGame that hands each frame to a state machine bound to this
 * instance. Init adds the final-note sprite to the main game screen layer at (100, 0) and enters
 * the load state. Update advances the current state and returns false once Quit has been set. The
 * World property exposes a FroggerWorld through a public setter, and Destroy only returns true
 * without changing state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Engine.Pattern;
using Engine.Input;
using Engine.Rendering;

namespace GameJamA.Frogger 
{
    public class Frogger : BaseGame
    {
        bool m_bQuit;
        public bool Quit { get { return m_bQuit; } set { m_bQuit = value; } }

        CStateMachine<Frogger> m_StateMachine;
        public CStateMachine<Frogger> StateMachine { get { return m_StateMachine; } }
        
        FroggerWorld m_world;
        public FroggerWorld World
        {
            get { return m_world; }
            set { m_world = value; }
        }
        public Frogger()
        {
            m_StateMachine = new CStateMachine<Frogger>(this);
        }
        public override bool Init()
        {
	        CRenderingManager.Instance.AddRenderable(m_FinalNote, CRenderingManager.ELAYERS.MAIN_GAME_SCREEN_LAYER);
	        m_FinalNote.Position = new Vector2(100, 0);

            m_StateMachine.ChangeState(CStateLoad.Instance );
            
            return true;
        }
        public override bool Destroy()
        {
            return true;
        }

        public CSprite m_FinalNote = new CSprite();

        public override bool Update(float fElapsedTime)
        {
            m_StateMachine.Update(fElapsedTime);
            
            // Quit is checked after the state update, so a Quit set during this frame takes effect
            // on this return.
            if (m_bQuit)
            {
                return false;
            }
            return true;
        }
    }
}
