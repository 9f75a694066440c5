/*
 * Holds one current state for an owner and forwards each Update to that state's Execute; with no
 * state, Update does nothing. ChangeState runs the old state's Exit before the new one's Enter.
 */
namespace Engine.Pattern
{
    public class CStateMachine<T>
    {
        private T m_Owner;
        private CState<T> m_CurrentState;

        public CStateMachine(T owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// Exits the current state, then enters the new one. A null state only exits.
        /// </summary>
        public void ChangeState(CState<T> state)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.Exit(m_Owner);
            }
            // Set before Enter, so an Enter that calls ChangeState again exits this state, not the
            // previous one.
            m_CurrentState = state;
            if (m_CurrentState != null)
            {
                m_CurrentState.Enter(m_Owner);
            }
        }

        public void Update(float fElapsedTime)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.Execute(m_Owner, fElapsedTime);
            }
        }
    }
}
