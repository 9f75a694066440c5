/*
 * Runs the punch-out game as a BaseGame driven by a state machine. The machine enters CStateLoad
 * on Init, is stepped on each Update and is handed a null state on Destroy. Update returns false
 * once Quit is set, and the class exposes the music sound ID and the opponent and player sprites.
 */
using Engine.Pattern;
using Engine.Rendering;
using Engine.Sound;
using Engine.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace GameJamA.PunchOut
{
    public class PunchOut : BaseGame
    {
        #region Private Members
        private bool m_bQuit = false;
        private CStateMachine<PunchOut> m_StateMachine;
        private CSoundID m_Music;
        public CSprite m_Opponent, m_Player;

        #endregion

        #region Public Functions
        public CStateMachine<PunchOut> StateMachine
        {
            get { return m_StateMachine; }
        }
        public bool Quit
        {
            get { return m_bQuit; }
            set { m_bQuit = value; }
        }
        public CSoundID Music
        {
            get { return m_Music; }
            set { m_Music = value; }
        }

        public PunchOut()
        {
            m_StateMachine = new CStateMachine<PunchOut>(this);
        }

        public override bool Init()
        {
            m_StateMachine.ChangeState(CStateLoad.Instance);

            return true;
        }

        public override bool Destroy()
        {
            m_StateMachine.ChangeState(null);

            return true;
        }

        /// <summary>
        /// The state machine runs before Quit is read, so a state that sets Quit stops the game in
        /// that same update.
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
        #endregion
    }
}
