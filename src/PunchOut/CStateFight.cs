/*
 * Runs the fight with two player timers, one for the dodge and one for the punch, and a cycle for
 * the opponent: Idle, then WindUp, then Punch, then back to Idle, with Hurt also leading back to
 * Idle. The player's input is read only when neither of his timers runs, and it sets his texture
 * and dodge offset. The opponent's timer then moves his cycle on. Points count down from five for
 * the opponent and three for the player, and when either reaches zero a three-second countdown
 * leads to Quit. All this state lives on the shared Instance, so Enter resets it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Engine.Pattern;
using Engine.Sound;

namespace GameJamA.PunchOut
{
    /// <summary>
    /// The opponent waits, winds up where the player can see it, then punches. The player dodges
    /// his punch or hits him while he waits or winds up.
    /// </summary>
    public class CStateFight : CState<PunchOut>
    {
        public static readonly CStateFight Instance = new CStateFight();

        private enum EOpponent
        {
            Idle,
            WindUp,
            Punch,
            Hurt
        }

        private const float WindUpTime = 0.6f;
        private const float PunchTime = 0.3f;
        private const float HurtTime = 0.4f;
        private const float DodgeTime = 0.5f;
        private const float PlayerPunchTime = 0.2f;

        private EOpponent m_eOpponent;
        private float m_fOpponentTimer;
        private int m_iOpponentPoints;
        private int m_iPlayerPoints;
        private float m_fDodgeTimer;
        private float m_fPunchTimer;
        private float m_fQuitTimer;
        private Vector2 m_vPlayerPosition;

        public override void Enter(PunchOut owner)
        {
            // Points act as hit points: the opponent takes five hits and the player three.
            m_iOpponentPoints = 5;
            m_iPlayerPoints = 3;
            m_fDodgeTimer = 0;
            m_fPunchTimer = 0;
            m_fQuitTimer = 0;
            // The starting position is kept so the dodge offset is applied to it each frame rather
            // than piling up.
            m_vPlayerPosition = owner.m_Player.Position;
            SetOpponent(owner, EOpponent.Idle);
        }

        public override void Exit(PunchOut owner)
        {
            // Stops the music that the load state started and stored on the owner.
            CSoundManager.Instance.StopSound(owner.Music);
        }

        /// <summary>
        /// The opponent waits between one and two seconds before he winds up.
        /// </summary>
        private void SetOpponent(PunchOut owner, EOpponent eOpponent)
        {
            m_eOpponent = eOpponent;
            // Picks the duration for the new state, e.g. WindUp gives 0.6 s and Hurt gives 0.4 s.
            m_fOpponentTimer = eOpponent == EOpponent.Idle ? 1.0f + Engine.Helper.MathHelper.RandFloat()
                : eOpponent == EOpponent.WindUp ? WindUpTime : eOpponent == EOpponent.Punch ? PunchTime : HurtTime;
            // The enum name completes the texture name, e.g. PunchOut/OpponentWindUp.
            owner.m_Opponent.SetTexture("PunchOut/Opponent" + eOpponent);
        }

        public override void Execute(PunchOut owner, float fElapsedTime)
        {
            // Once either side is out of points the fight stands still.
            if (m_fQuitTimer > 0)
            {
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            m_fDodgeTimer -= fElapsedTime;
            m_fPunchTimer -= fElapsedTime;
            // A dodge and a punch exclude each other, and neither can start again until the
            // current one has run out.
            if (m_fDodgeTimer <= 0 && m_fPunchTimer <= 0)
            {
                // A dodge takes precedence over a punch when both keys come in the same frame.
                if (Engine.Input.Input.Down(Keys.Left) || Engine.Input.Input.Down(Keys.Right))
                {
                    m_fDodgeTimer = DodgeTime;
                }
                else if (Engine.Input.Input.Down(Keys.Space))
                {
                    m_fPunchTimer = PlayerPunchTime;
                    // A hit during WindUp cancels the punch that would have followed, because the
                    // opponent switches to Hurt.
                    if (m_eOpponent == EOpponent.Idle || m_eOpponent == EOpponent.WindUp)
                    {
                        --m_iOpponentPoints;
                        SetOpponent(owner, EOpponent.Hurt);
                    }
                }
            }
            // This is computed after input, so a dodge started this frame already protects against
            // a punch that lands this frame.
            bool bDodging = m_fDodgeTimer > 0;
            owner.m_Player.SetTexture(bDodging ? "PunchOut/PlayerDodge" : m_fPunchTimer > 0 ? "PunchOut/PlayerPunch" : "PunchOut/PlayerIdle");
            // While dodging, the player is shifted 150 pixels left of his starting position.
            owner.m_Player.Position = m_vPlayerPosition + new Vector2(bDodging ? -150 : 0, 0);

            m_fOpponentTimer -= fElapsedTime;
            if (m_fOpponentTimer <= 0)
            {
                if (m_eOpponent == EOpponent.Idle)
                {
                    SetOpponent(owner, EOpponent.WindUp);
                }
                else if (m_eOpponent == EOpponent.WindUp)
                {
                    // The punch lands the moment it is thrown, unless the player is dodging.
                    SetOpponent(owner, EOpponent.Punch);
                    if (!bDodging)
                    {
                        --m_iPlayerPoints;
                    }
                }
                else
                {
                    // Both Punch and Hurt return to Idle.
                    SetOpponent(owner, EOpponent.Idle);
                }
            }

            // Points fall by one at a time, so testing for exactly zero is enough.
            if (m_iOpponentPoints == 0 || m_iPlayerPoints == 0)
            {
                m_fQuitTimer = 3.0f;
            }
        }
    }
}
