/*
 * Tests the shared engine parts. They cover the state machine's call order, key edges in Input,
 * deferred event dispatch, sound ids in CSoundManager and texture caching in CResourceManager. The
 * sound and texture tests run through Harness.Run on the thread that owns a MainGame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Engine.Event;
using Engine.Pattern;
using Engine.Resource;
using Engine.Sound;
using Xunit;

namespace GameJamA.Tests
{
    public class EngineTests
    {
        /// <summary>
        /// Logs each call into its owner list, so the order of Enter, Execute and Exit can be
        /// asserted.
        /// </summary>
        private class RecordingState : CState<List<string>>
        {
            private string m_strName;

            public RecordingState(string name)
            {
                m_strName = name;
            }

            public override void Enter(List<string> owner)
            {
                owner.Add("enter " + m_strName);
            }

            public override void Execute(List<string> owner, float fElapsedTime)
            {
                owner.Add("execute " + m_strName);
            }

            public override void Exit(List<string> owner)
            {
                owner.Add("exit " + m_strName);
            }
        }

        [Fact]
        public void ChangeStateExitsBeforeItEntersAndNullOnlyExits()
        {
            List<string> log = new List<string>();
            // The log is the machine's owner and is handed to every state call.
            CStateMachine<List<string>> machine = new CStateMachine<List<string>>(log);
            machine.ChangeState(new RecordingState("a"));
            machine.ChangeState(new RecordingState("b"));
            machine.Update(0.1f);
            machine.ChangeState(null);
            machine.Update(0.1f);
            // The first change has no old state to exit. Changing to null exits b, and the Update
            // after it executes nothing.
            Assert.Equal(new[] { "enter a", "exit a", "enter b", "execute b", "exit b" }, log);
        }

        [Fact]
        public void DownHoldsOnlyInTheFrameTheKeyWentDownAndIsDownWhileHeld()
        {
            Engine.Input.Input.Init(null);
            // Each Update stores a new keyboard snapshot. Down compares it with the previous one,
            // while IsDown reads only the current one.
            Engine.Input.Input.Update(new KeyboardState(Keys.Up));
            Assert.True(Engine.Input.Input.Down(Keys.Up));
            Assert.True(Engine.Input.Input.IsDown(Keys.Up));
            Engine.Input.Input.Update(new KeyboardState(Keys.Up));
            Assert.False(Engine.Input.Input.Down(Keys.Up));
            Assert.True(Engine.Input.Input.IsDown(Keys.Up));
            Engine.Input.Input.Update(new KeyboardState());
            Assert.False(Engine.Input.Input.IsDown(Keys.Up));
        }

        [Fact]
        public void AnEventReachesItsListenerOnlyOnUpdate()
        {
            int iHeard = 0;
            CEventSystem.Instance.RegisterListener("EngineTests", () => ++iHeard);
            // Dispatch only queues; "Other" has no listener.
            CEventSystem.Instance.Dispatch("EngineTests");
            CEventSystem.Instance.Dispatch("Other");
            Assert.Equal(0, iHeard);
            CEventSystem.Instance.Update(0.1f);
            Assert.Equal(1, iHeard);
            // The first Update empties the queue, so the event is not delivered again.
            CEventSystem.Instance.Update(0.1f);
            Assert.Equal(1, iHeard);
        }

        [Fact]
        public void ASoundPlaysFromPlaySoundUntilStopSound()
        {
            Harness.Run(() =>
            {
                CSoundManager sound = CSoundManager.Instance;
                Assert.False(sound.IsPlaying(null));
                CSoundID id = sound.PlaySound("DigDug/Music", true);
                Assert.True(sound.IsPlaying(id));
                // Each PlaySound gives a new id, even for the same sound.
                Assert.NotSame(id, sound.PlaySound("DigDug/Music", true));
                sound.StopSound(id);
                Assert.False(sound.IsPlaying(id));
                // The second looping sound's id was not kept, so StopAll stops it before other
                // tests use the shared manager.
                sound.StopAll();
            });
        }

        [Fact]
        public void ATextureIsLoadedOnceByItsName()
        {
            Harness.Run(() =>
            {
                CResourceManager resources = CResourceManager.Instance;
                // The same instance for the same name shows the texture is cached, not loaded
                // again.
                Assert.Same(resources.GetTexture("Pong/Ball"), resources.GetTexture("Pong/Ball"));
                Assert.NotSame(resources.GetTexture("Pong/Ball"), resources.GetTexture("Pong/Paddle"));
                // 16 is the width of the Pong/Ball asset.
                Assert.Equal(16, resources.GetTexture("Pong/Ball").Width);
            });
        }
    }
}
