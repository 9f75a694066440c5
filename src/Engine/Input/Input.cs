using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Engine.Input
{
    /// <summary>
    /// The keyboard of this frame and of the last one: IsDown while a key is held, Down only in the
    /// frame in which it went down.
    /// </summary>
    public static class Input
    {
        private static KeyboardState m_Current;
        private static KeyboardState m_Previous;

        /// <summary>
        /// The keyboard is read without the window on this platform; Init only forgets old keys.
        /// </summary>
        public static void Init(GameWindow window)
        {
            m_Current = new KeyboardState();
            m_Previous = m_Current;
        }

        public static void Update()
        {
            Update(Keyboard.GetState());
        }

        public static void Update(KeyboardState state)
        {
            m_Previous = m_Current;
            m_Current = state;
        }

        public static bool IsDown(Keys key)
        {
            return m_Current.IsKeyDown(key);
        }

        public static bool Down(Keys key)
        {
            return m_Current.IsKeyDown(key) && !m_Previous.IsKeyDown(key);
        }
    }
}
