namespace GameJamA
{
    /// <summary>
    /// This is my way of decleraing multiple games.. and the basic frame work for a game
    /// Programmers will extend this class to then run a state.
    /// This will allow the game to do many things.. like handle multiple instances of the game states
    /// </summary>
    public abstract class BaseGame
    {
        /// <summary>
        /// Used to initialize the game state
        /// </summary>
        public abstract bool Init();

        /// <summary>
        /// Used to destroy the game state
        /// </summary>
        public abstract bool Destroy();

        /// <summary>
        /// Update the game state 
        /// </summary>
        public abstract bool Update(float fElapsedTime);
    }
}
