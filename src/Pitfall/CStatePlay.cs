/*
 * Drives Pitfall each frame. Harry and the vine update first, and then Harry is checked against
 * the vine. The result is judged after the move, with the win test ahead of the fall test. Either
 * outcome picks the final note's texture and starts a three-second countdown, after which Quit is
 * set.
 */
using Engine.Globals;
using Engine.Pattern;

namespace GameJamA.Pitfall
{
    /// <summary>
    /// Won by climbing down and running off to the right, lost by falling into the pit.
    /// </summary>
    public class CStatePlay : CState<Pitfall>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        private float m_fQuitTimer;

        public override void Enter(Pitfall owner)
        {
            m_fQuitTimer = 0;
        }

        public override void Execute(Pitfall owner, float fElapsedTime)
        {
            if (m_fQuitTimer > 0)
            {
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            Pitfall.HarryObject harry = owner.m_Harry;
            harry.Update(fElapsedTime);
            owner.m_Vine.Update(fElapsedTime);
            harry.CheckCollision(owner.m_Vine);

            // Passing the right edge counts as a win only while Harry is moving down.
            if (harry.m_bMovingDown && harry.m_vPosition.X > Globals.Width)
            {
                owner.m_FinalNote.SetTexture("Textures/Success");
                m_fQuitTimer = 3.0f;
            }
            else if (harry.m_vPosition.Y > Globals.Height)
            {
                owner.m_FinalNote.SetTexture("Textures/Failure");
                m_fQuitTimer = 3.0f;
            }
        }
    }
}
