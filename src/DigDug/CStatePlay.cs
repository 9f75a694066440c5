using Engine.Pattern;

namespace GameJamA.DigDug
{
    /// <summary>
    /// The player digs up to the surface; PlayerObject shows the note and walks off on its own.
    /// </summary>
    public class CStatePlay : CState<DigDug>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        public override void Execute(DigDug owner, float fElapsedTime)
        {
            owner.m_Player.Update(fElapsedTime, owner.m_Music);
            if (owner.m_Player.IsOffScreen())
            {
                owner.Quit = true;
            }
        }
    }
}
