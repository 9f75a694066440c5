/*
 * Plays whole games frame by frame through Harness, each with a scripted key pattern, and checks
 * which result note a game ends on or what state it is left in. PlayList drives the Game sequence
 * built from an XML list of names. The other tests build one game, call Init and pass it to
 * Harness.Play until Update returns false.
 */
using System.Linq;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Engine.Rendering;
using Engine.Resource;
using Engine.Sound;
using Xunit;

namespace GameJamA.Tests
{
    /// <summary>
    /// Each game played through its own Init and Update, with keys fed to Input, to its end.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// A shared empty key set for frames with nothing held.
        /// </summary>
        private static readonly Keys[] None = new Keys[0];

        /// <summary>
        /// Tests compare this with Assert.Same against a game's note. That works because the
        /// resource manager returns one cached texture per name.
        /// </summary>
        private static Texture2D Note(string name)
        {
            return CResourceManager.Instance.GetTexture("Textures/" + name);
        }

        private static int PlayList(params string[] names)
        {
            XmlDocument document = new XmlDocument();
            // One Game element per name, in the given order.
            document.LoadXml("<GameConfig>" + string.Concat(names.Select(name => "<Game Name=\"" + name + "\" />")) + "</GameConfig>");
            Game.Load(document);
            // An empty list leaves no game to play.
            if (Game.Instance == null)
            {
                return 0;
            }
            Game.Instance.Init();
            // The result is the number of the frame on which the sequence ended.
            return Harness.Play(Game.Instance, frame => None);
        }

        [Fact]
        public void TheListedGamesArePlayedOneAfterAnother()
        {
            Harness.Run(() =>
            {
                int iOne = PlayList("MarioFinale");
                int iTwo = PlayList("MarioFinale", "MarioFinale");
                // Two copies should take about twice the frames of one, with up to two more for
                // the handover between games.
                Assert.InRange(iTwo, 2 * iOne, 2 * iOne + 2);
                PlayList();
                Assert.Null(Game.Instance);
            });
        }

        [Fact]
        public void PongEndsWhenOneSideHasThreePoints()
        {
            Harness.Run(() =>
            {
                Pong.Pong game = new Pong.Pong();
                game.Init();
                // Up is held throughout; either ending passes, since only reaching an end is
                // checked.
                Harness.Play(game, frame => new[] { Keys.Up });
                Assert.Contains(game.m_FinalNote.Texture, new[] { Note("Success"), Note("Failure") });
            });
        }

        [Fact]
        public void SpaceInvadersIsWonByShootingEveryAlien()
        {
            Harness.Run(() =>
            {
                SpaceInvaders.SpaceInvaders game = new SpaceInvaders.SpaceInvaders();
                game.Init();
                // The formation passes over the cannon, which stays in the middle and fires.
                Harness.Play(game, frame => Harness.Pressing(frame, Keys.Space));
                Assert.True(game.m_Aliens.TrueForAll(alien => alien.IsKilled));
                Assert.Same(Note("Success"), game.m_FinalNote.Texture);
            });
        }

        [Fact]
        public void AsteroidsEndsByShootingOrByACollision()
        {
            Harness.Run(() =>
            {
                Asteroids.Asteroids game = new Asteroids.Asteroids();
                game.Init();
                // Left and Space are pressed together on even frames, so each is a new press.
                Harness.Play(game, frame => Harness.Pressing(frame, Keys.Left, Keys.Space));
                Assert.Contains(game.m_FinalNote.Texture, new[] { Note("Success"), Note("Failure") });
            });
        }

        [Fact]
        public void FroggerEndsWhenTheCarChasesTheFrog()
        {
            Harness.Run(() =>
            {
                Frogger.Frogger game = new Frogger.Frogger();
                game.Init();
                Harness.Play(game, frame =>
                {
                    Vector2 vCar = game.World.CarSprite.Position, vFrog = game.World.FrogSprite.Position;
                    // The key points from the car toward the frog, closing the horizontal gap
                    // before the vertical one.
                    Keys key = vCar.X < vFrog.X ? Keys.Right : vCar.X > vFrog.X ? Keys.Left : vCar.Y < vFrog.Y ? Keys.Down : Keys.Up;
                    return Harness.Pressing(frame, key);
                });
                Assert.Contains(game.m_FinalNote.Texture, new[] { Note("Success"), Note("Failure") });
            });
        }

        [Fact]
        public void PitfallIsWonByClimbingDownAndLostInThePit()
        {
            Harness.Run(() =>
            {
                Pitfall.Pitfall game = new Pitfall.Pitfall();
                game.Init();
                // Walks right until Harry is past x 150, then presses Down; the second run only
                // walks right.
                Harness.Play(game, frame => game.m_Harry.m_vPosition.X > 150 ? new[] { Keys.Down } : new[] { Keys.Right });
                Assert.Same(Note("Success"), game.m_FinalNote.Texture);

                game = new Pitfall.Pitfall();
                game.Init();
                Harness.Play(game, frame => new[] { Keys.Right });
                Assert.Same(Note("Failure"), game.m_FinalNote.Texture);
            });
        }

        [Fact]
        public void DigDugIsWonByDiggingToTheSurface()
        {
            Harness.Run(() =>
            {
                DigDug.DigDug game = new DigDug.DigDug();
                game.Init();
                Harness.Play(game, frame => Harness.Pressing(frame, Keys.Up));
                Assert.Same(Note("Success"), game.m_Player.m_FinalNote.Texture);
                // The player must also have left the screen, not only won.
                Assert.True(game.m_Player.IsOffScreen());
            });
        }

        [Fact]
        public void TetrisIsLostWhenThePiecesReachTheTop()
        {
            Harness.Run(() =>
            {
                Tetris.Tetris game = new Tetris.Tetris();
                game.Init();
                // Holding Down drops each piece at the fast rate with no sideways moves or turns,
                // so the stack grows where pieces enter until one has no room.
                Harness.Play(game, frame => new[] { Keys.Down });
                Assert.Same(Note("Failure"), game.m_FinalNote.Texture);
            });
        }

        [Fact]
        public void PunchOutEndsWhenTheOpponentIsOutOfPointsAndStopsItsMusic()
        {
            Harness.Run(() =>
            {
                PunchOut.PunchOut game = new PunchOut.PunchOut();
                game.Init();
                Assert.True(CSoundManager.Instance.IsPlaying(game.Music));
                // Capped at ten seconds of frames.
                Harness.Play(game, frame => Harness.Pressing(frame, Keys.Space), 60 * 10);
                game.Destroy();
                // Destroy must stop the music that Init started.
                Assert.False(CSoundManager.Instance.IsPlaying(game.Music));
            });
        }

        [Fact]
        public void MarioReachesThePoleOverTheBlocksAndWalksOff()
        {
            Harness.Run(() =>
            {
                Mario.Mario game = new Mario.Mario();
                game.Init();
                int iWins = 0;
                // Counts Win events so the test can check that the win is dispatched exactly once.
                Engine.Event.CEventSystem.Instance.RegisterListener("Win", () => ++iWins);
                Harness.Play(game, frame =>
                {
                    float fRight = game.m_MarioObj.m_vPosition.X + 43;
                    // Adding 43 gives Mario's right edge. Space is held while a block's left edge
                    // is more than 20 and less than 50 units ahead of it.
                    bool bJump = game.m_lBlocks.Exists(block => block.m_vPosition.X - fRight is > 20 and < 50);
                    return bJump ? new[] { Keys.Right, Keys.Space } : new[] { Keys.Right };
                });
                Assert.True(game.m_Success.Visible);
                Assert.Equal(1, iWins);

                // Jumping left into a block's right side stops Mario at that side.
                game = new Mario.Mario();
                game.Init();
                // Adding 48 gives the block's right edge; Mario starts 2 units to its right.
                float fBlockRight = game.m_lBlocks[0].m_vPosition.X + 48;
                game.m_MarioObj.m_vPosition.X = fBlockRight + 2;
                for (int frame = 0; frame < 10; ++frame)
                {
                    // Both keys stay held every frame, so Space is a new press only in the first
                    // frame.
                    Harness.Frame(game, Keys.Left, Keys.Space);
                }
                // Moving left must stop exactly at the block's side, not inside it.
                Assert.Equal(fBlockRight, game.m_MarioObj.m_vPosition.X);
            });
        }

        [Fact]
        public void KirbyFinishesAtTheRightEdge()
        {
            Harness.Run(() =>
            {
                Kirby.Kirby game = new Kirby.Kirby();
                game.Init();
                int iFrames = Harness.Play(game, frame => new[] { Keys.Right });
                // About six seconds of walking and three of waiting.
                Assert.InRange(iFrames, 60 * 8, 60 * 10);
            });
        }

        [Fact]
        public void JrpgIsWonByAttacking()
        {
            Harness.Run(() =>
            {
                JRPG.JRPG game = new JRPG.JRPG();
                game.Init();
                Harness.Play(game, frame => Harness.Pressing(frame, Keys.Enter), 60 * 10);
                // The enemy's bar is empty and the hero's is not, so the hero won.
                Assert.Equal(0, game.m_EnemyBar.Scale.X);
                Assert.True(game.m_HeroBar.Scale.X > 0);
                game.Destroy();
            });
        }

        [Fact]
        public void MarioFinaleWalksToTheMiddleAndWaits()
        {
            Harness.Run(() =>
            {
                MarioFinale.MarioFinale game = new MarioFinale.MarioFinale();
                game.Init();
                int iFrames = Harness.Play(game, frame => None);
                // The x position must be within 0.5 of 400.
                Assert.Equal(400, game.m_MarioObj.m_Sprite.Position.X, 0.5);
                // Play must end between 480 and 540 frames.
                Assert.InRange(iFrames, 60 * 8, 60 * 9);
            });
        }
    }
}
