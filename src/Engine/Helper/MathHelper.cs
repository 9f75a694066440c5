/*
 * Wraps one shared Random; SeedTimer replaces it with one seeded from the tick count, and
 * RandFloat draws from whichever is current.
 */
using System;

namespace Engine.Helper
{
    public static class MathHelper
    {
        private static Random m_Random = new Random();

        public static void SeedTimer()
        {
            m_Random = new Random(Environment.TickCount);
        }

        /// <summary>
        /// A float in [0, 1).
        /// </summary>
        public static float RandFloat()
        {
            return (float)m_Random.NextDouble();
        }
    }
}
