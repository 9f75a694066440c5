using Engine.Pattern;

namespace GameJamA.Pitfall
{
    /// <summary>
    /// Harry walks in from the left before the player takes over.
    /// </summary>
    public class CStateIntro : CState<Pitfall>
    {
        public static readonly CStateIntro Instance = new CStateIntro();

        public override void Execute(Pitfall owner, float fElapsedTime)
        {
            if (owner.m_Harry.UpdateIntroEffect(fElapsedTime))
            {
                owner.StateMachine.ChangeState(CStatePlay.Instance);
            }
        }
    }
}
