/*
 * Runs the JRPG minigame, keeping music and ambient rain going by restarting each sound whenever
 * it is not playing, and then handing the frame to a state machine bound to this instance. Init
 * only enters the load state. The hero, enemy, bar sprites and the menu are fields left unset
 * here. Destroy stops both sounds, and Update returns false once Quit is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Engine.Pattern;
using Engine.Input;
using Engine.Rendering;
using Engine.Sound;

namespace GameJamA.JRPG 
{
    public class JRPG : BaseGame
    {
        bool m_bQuit;
        public bool Quit { get { return m_bQuit; } set { m_bQuit = value; } }

        CStateMachine<JRPG> m_StateMachine;
        public CStateMachine<JRPG> StateMachine { get { return m_StateMachine; } }
        public JRPG()
        {
            m_StateMachine = new CStateMachine<JRPG>(this);
        }
        public override bool Init()
        {
            m_StateMachine.ChangeState(CStateLoad.Instance);
                
            return true;
        }
        public override bool Destroy()
        {
            // These stop the IDs last returned by PlaySound in Update.
            CSoundManager.Instance.StopSound(m_Music);
            CSoundManager.Instance.StopSound(m_Rain);
            return true;
        }

        CSoundID m_Music;
        internal Menu m_Menu;
        public CSprite m_Hero, m_Enemy, m_HeroBar, m_EnemyBar;
        CSoundID m_Rain;

        public override bool Update(float fElapsedTime)
        {
            CSoundManager sndMng = CSoundManager.Instance;

            // Each sound is requested again on any frame where IsPlaying reports it stopped, so it
            // restarts after ending; the returned ID replaces the old one and is the one checked
            // next frame.
            if (!sndMng.IsPlaying(m_Music))
            {
                m_Music = sndMng.PlaySound("JRPG/spanish theo", false);
            }
            if (!sndMng.IsPlaying(m_Rain))
            {
                m_Rain = sndMng.PlaySound("JRPG/AmbientSound", false);
            }

            m_StateMachine.Update(fElapsedTime);

            if (m_bQuit)
            {
                return false;
            }
            return true;
        }
    }
}
