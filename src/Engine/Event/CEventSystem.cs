using System;
using System.Collections.Generic;

namespace Engine.Event
{
    /// <summary>
    /// Events are queued by Dispatch and reach the listeners registered for their name on Update.
    /// </summary>
    public class CEventSystem
    {
        public static readonly CEventSystem Instance = new CEventSystem();

        private List<string> m_Queue = new List<string>();
        private Dictionary<string, List<Action>> m_Listeners = new Dictionary<string, List<Action>>();

        public void RegisterListener(string name, Action listener)
        {
            if (!m_Listeners.ContainsKey(name))
            {
                m_Listeners[name] = new List<Action>();
            }
            m_Listeners[name].Add(listener);
        }

        public void Dispatch(string name)
        {
            m_Queue.Add(name);
        }

        public void Update(float fElapsedTime)
        {
            // Listeners may dispatch again; those events wait for the next update.
            List<string> events = m_Queue;
            m_Queue = new List<string>();
            foreach (string name in events)
            {
                if (m_Listeners.TryGetValue(name, out List<Action> listeners))
                {
                    foreach (Action listener in listeners.ToArray())
                    {
                        listener();
                    }
                }
            }
        }

        public void Shutdown()
        {
            m_Queue.Clear();
            m_Listeners.Clear();
        }
    }
}
