using Microsoft.Xna.Framework.Input;
using Engine.Pattern;

namespace GameJamA.Frogger
{
    /// <summary>
    /// The player drives the car and tries to run the frog over before it reaches the far bank or
    /// drowns; the frog hops and the logs move once a second.
    /// </summary>
    public class CStatePlay : CState<Frogger>
    {
        public static readonly CStatePlay Instance = new CStatePlay();

        private static readonly Keys[] s_Keys = { Keys.Up, Keys.Down, Keys.Left, Keys.Right };
        private static readonly Direction[] s_Directions = { Direction.Up, Direction.Down, Direction.Left, Direction.Right };

        private float m_fHopTimer;
        private float m_fQuitTimer;

        public override void Enter(Frogger owner)
        {
            m_fHopTimer = 0;
            m_fQuitTimer = 0;
        }

        public override void Execute(Frogger owner, float fElapsedTime)
        {
            // Once the game is decided the world stands still.
            if (m_fQuitTimer > 0)
            {
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            FroggerWorld world = owner.World;
            for (int i = 0; i < s_Keys.Length; ++i)
            {
                if (Engine.Input.Input.Down(s_Keys[i]))
                {
                    world.MoveCar(s_Directions[i]);
                }
            }

            m_fHopTimer += fElapsedTime;
            if (m_fHopTimer >= 1.0f)
            {
                m_fHopTimer -= 1.0f;
                world.MoveFrog();
                world.UpdateLogs();
            }
            world.UpdateGraphics();

            if (world.CarCollided())
            {
                owner.m_FinalNote.SetTexture("Textures/Success");
                m_fQuitTimer = 3.0f;
            }
            else if (world.FrogSafe() || world.FrogDrown())
            {
                owner.m_FinalNote.SetTexture("Textures/Failure");
                m_fQuitTimer = 3.0f;
            }
        }
    }
}
