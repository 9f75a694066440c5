/*
 * On entry, puts a new 16 by 12 FroggerWorld on the owner and moves straight to CStatePlay.
 */
using Engine.Pattern;

namespace GameJamA.Frogger
{
    public class CStateLoad : CState<Frogger>
    {
        public static readonly CStateLoad Instance = new CStateLoad();

        public override void Enter(Frogger owner)
        {
            // The 1024x768 field in cells of 64.
            owner.World = new FroggerWorld(16, 12);
            owner.StateMachine.ChangeState(CStatePlay.Instance);
        }
    }
}
