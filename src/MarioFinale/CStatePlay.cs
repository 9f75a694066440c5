using Engine.Pattern;

namespace GameJamA.MarioFinale
{
    /// <summary>
    /// Mario walks to the middle and stands there until MarioObject reports that he is done.
    /// </summary>
    public class CStatePlay : CState<MarioFinale>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        public override void Execute(MarioFinale owner, float fElapsedTime)
        {
            owner.m_MarioObj.Update(fElapsedTime);
            if (owner.m_MarioObj.IsOffScreen())
            {
                owner.Quit = true;
            }
        }
    }
}
