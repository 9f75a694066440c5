using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Engine.Event;
using Engine.Sound;
using Xunit;
using Xunit.Sdk;

// The engine's managers and Input are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameJamA.Tests
{
    /// <summary>
    /// One MainGame for all tests, started with RunOneFrame on a thread of its own, which owns the
    /// window and the graphics device; the tests run their bodies on that thread.
    /// </summary>
    public static class Harness
    {
        public const float FrameTime = 1.0f / 60;

        private static readonly BlockingCollection<Action> s_Work = StartThread();
        private static bool s_bStarted;

        private static BlockingCollection<Action> StartThread()
        {
            BlockingCollection<Action> work = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return work;
        }

        public static void Run(Action body)
        {
            if (!s_bStarted)
            {
                s_bStarted = true;
                Execute(() => new MainGame().RunOneFrame());
            }
            Execute(body);
        }

        private static void Execute(Action body)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                s_Work.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            error?.Throw();
        }

        /// <summary>
        /// One frame as MainGame.Update runs it, with these keys held.
        /// </summary>
        public static bool Frame(BaseGame game, params Keys[] keys)
        {
            Engine.Input.Input.Update(new KeyboardState(keys));
            CEventSystem.Instance.Update(FrameTime);
            CSoundManager.Instance.Update(FrameTime);
            return game.Update(FrameTime);
        }

        /// <summary>
        /// Plays frames, with the keys that keys(frame) holds, until Update returns false; returns
        /// that frame's number.
        /// </summary>
        public static int Play(BaseGame game, Func<int, Keys[]> keys, int maxFrames = 60 * 300)
        {
            for (int frame = 0; frame < maxFrames; ++frame)
            {
                if (!Frame(game, keys(frame)))
                {
                    return frame;
                }
            }
            throw new XunitException("still playing after " + maxFrames + " frames");
        }

        /// <summary>
        /// The key in every other frame, so that each of them is a new press.
        /// </summary>
        public static Keys[] Pressing(int frame, params Keys[] keys)
        {
            return frame % 2 == 0 ? keys : new Keys[0];
        }
    }
}
