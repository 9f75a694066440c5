/*
 * Each frame advances the Mario object, passing in the owner, and ends the game once the object
 * reports it is off screen.
 */
using Engine.Pattern;

namespace GameJamA.Mario
{
    public class CStatePlay : CState<Mario>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        public override void Execute(Mario owner, float fElapsedTime)
        {
            owner.m_MarioObj.Update(owner, fElapsedTime);
            if (owner.m_MarioObj.IsOffScreen())
            {
                owner.Quit = true;
            }
        }
    }
}
