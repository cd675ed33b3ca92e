using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BeldaRel.Tests
{
    /// <summary>
    /// The one game of the test run, on a thread of its own (MonoGame keeps to the thread that
    /// first touches it), stepped a frame at a time, with the pad stand-in as pad one.
    /// </summary>
    static class TheGame
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static BeldaRelGame game;
        static object platform;
        static MethodInfo pumpEvents;
        static List<Keys> keys;

        public static ScreenManager Screens;
        public static VirtualPad Pad;
        public static GameScreen[] StartScreens;
        public static bool ExitAsked;

        static TheGame()
        {
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs a test on the game's thread, from the main menu with the pad plugged in.
        /// </summary>
        public static void Run(Action test)
        {
            ExceptionDispatchInfo failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        if (game == null)
                            Start();
                        Reset();
                        test();
                    }
                    catch (Exception e)
                    {
                        failure = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            failure?.Throw();
        }

        static void Start()
        {
            game = new BeldaRelGame();
            game.IsFixedTimeStep = false;
            // Asking to exit is recorded and refused, so that the one game goes on.
            game.Exiting += (sender, e) => { ExitAsked = true; e.Cancel = true; };
            Screens = game.Components.OfType<ScreenManager>().Single();
            Pad = new VirtualPad(game);

            // RunOneFrame does not handle SDL's events, where MonoGame finds pads and keys.
            platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            keys = (List<Keys>)platform.GetType().GetField("_keys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(platform);

            game.RunOneFrame();
            StartScreens = Screens.GetScreens();
        }

        static void Reset()
        {
            keys.Clear();
            if (!GamePad.GetState(PlayerIndex.One).IsConnected)
                Pad.Attach();
            foreach (string button in VirtualPad.Buttons.Keys)
                Pad.Press(button, false);

            foreach (GameScreen screen in Screens.GetScreens())
                Screens.RemoveScreen(screen);
            Screens.AddScreen(new BackgroundScreen(), null);
            Screens.AddScreen(new MainMenuScreen(), null);
            Frame(2);
            ExitAsked = false;
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                pumpEvents.Invoke(platform, null);
                game.RunOneFrame();
            }
        }

        public static void FrameUntil(Func<bool> condition)
        {
            DateTime giveUp = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < giveUp)
                Frame();
            Assert.True(condition());
        }

        /// <summary>
        /// The key is down for one frame and up for the next.
        /// </summary>
        public static void Tap(Keys key)
        {
            keys.Add(key);
            Frame();
            keys.Remove(key);
            Frame();
        }

        public static void Tap(string button, int frames = 1)
        {
            Pad.Press(button, true);
            Frame(frames);
            Pad.Press(button, false);
            Frame();
        }

        public static GameScreen Top
        {
            get { return Screens.GetScreens().Last(); }
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }
    }
}
