/*
 * Each Execute either counts down the closing timer, plays the hero's attack animation, or reads
 * the menu. Attack is the only choice that waits: its damage lands and the enemy answers only when
 * the animation is done, while Defend and Heal are answered at once. EnemyTurn applies the
 * counter-hit, redraws both bars and ends the battle when either side reaches zero. All battle
 * values sit on the shared Instance and are reset by Enter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Engine.Pattern;
using Engine.Rendering;

namespace GameJamA.JRPG
{
    /// <summary>
    /// The hero picks an entry of the menu, then the enemy hits back, until one side is out of
    /// points or the hero flees.
    /// </summary>
    public class CStateBattle : CState<JRPG>
    {
        public static readonly CStateBattle Instance = new CStateBattle();

        private const int MaxPoints = 100;
        private const int AttackDamage = 30;
        private const int EnemyDamage = 20;
        private const int HealPoints = 25;

        private int m_iHeroPoints;
        private int m_iEnemyPoints;
        /// <summary>
        /// Set by Defend and cleared when the enemy next hits, so it halves a single hit.
        /// </summary>
        private bool m_bDefending;
        /// <summary>
        /// Non-null while the attack animation plays; menu input is ignored meanwhile.
        /// </summary>
        private SpriteAnim m_Attack;
        private float m_fQuitTimer;

        public override void Enter(JRPG owner)
        {
            m_iHeroPoints = MaxPoints;
            m_iEnemyPoints = MaxPoints;
            m_bDefending = false;
            m_Attack = null;
            m_fQuitTimer = 0;
            ShowPoints(owner);
        }

        private void ShowPoints(JRPG owner)
        {
            // Bar width is points over the maximum: 70 points draws the bar at 0.7 of its width.
            owner.m_HeroBar.Scale = new Vector2((float)m_iHeroPoints / MaxPoints, 1);
            owner.m_EnemyBar.Scale = new Vector2((float)m_iEnemyPoints / MaxPoints, 1);
        }

        public override void Execute(JRPG owner, float fElapsedTime)
        {
            if (m_fQuitTimer > 0)
            {
                m_fQuitTimer -= fElapsedTime;
                owner.Quit = m_fQuitTimer <= 0;
                return;
            }

            if (m_Attack != null)
            {
                m_Attack.Update(fElapsedTime);
                if (m_Attack.IsDone())
                {
                    m_Attack = null;
                    // Puts the hero back on the standing texture once the animation is done.
                    owner.m_Hero.SetTexture("JRPG/Hero");
                    // Clamped so EnemyTurn's zero check sees a beaten enemy: 20 points minus 30
                    // becomes 0, not -10.
                    m_iEnemyPoints = MathHelper.Max(0, m_iEnemyPoints - AttackDamage);
                    EnemyTurn(owner);
                }
                return;
            }

            if (Engine.Input.Input.Down(Keys.Up))
            {
                owner.m_Menu.SelectUp();
            }
            if (Engine.Input.Input.Down(Keys.Down))
            {
                owner.m_Menu.SelectDown();
            }
            if (Engine.Input.Input.Down(Keys.Enter))
            {
                // Menu order is 0 attack, 1 defend, 2 heal, 3 flee; any other index does nothing.
                switch (owner.m_Menu.Selected)
                {
                    case 0:
                        m_Attack = new SpriteAnim(owner.m_Hero, "JRPG/attack", 4, 0.8f);
                        break;
                    case 1:
                        m_bDefending = true;
                        EnemyTurn(owner);
                        break;
                    case 2:
                        // Capped at the maximum: 90 plus 25 gives 100, and the enemy then hits, so
                        // healing at full points still ends at 80.
                        m_iHeroPoints = MathHelper.Min(MaxPoints, m_iHeroPoints + HealPoints);
                        EnemyTurn(owner);
                        break;
                    case 3:
                        // Fleeing ends at once, with no enemy turn and no change to either bar.
                        End();
                        break;
                }
            }
        }

        /// <summary>
        /// The enemy hits back unless it is beaten; a defending hero takes half.
        /// </summary>
        private void EnemyTurn(JRPG owner)
        {
            if (m_iEnemyPoints > 0)
            {
                // A defended hit does 10 instead of 20; with 15 points left, an undefended hit
                // leaves 0 and ends the battle.
                m_iHeroPoints = MathHelper.Max(0, m_iHeroPoints - (m_bDefending ? EnemyDamage / 2 : EnemyDamage));
                m_bDefending = false;
            }
            ShowPoints(owner);
            // Checked after ShowPoints, so the bars show the final points during the closing
            // countdown.
            if (m_iEnemyPoints == 0 || m_iHeroPoints == 0)
            {
                End();
            }
        }

        private void End()
        {
            // Execute counts this down first each frame, so input and animation stop from here
            // until Quit.
            m_fQuitTimer = 3.0f;
        }
    }
}
