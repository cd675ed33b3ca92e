// A stand-in for a gamepad: a virtual game controller in the SDL library that MonoGame
// loads, whose buttons are pressed from code or from lines of text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;

namespace BeldaRel
{
    /// <summary>
    /// MonoGame sees the pad one frame after Attach, and a button one frame after Press.
    /// Call it on the game's thread.
    /// </summary>
    public class VirtualPad : GameComponent
    {
        /// <summary>
        /// SDL's button numbers for a virtual game controller.
        /// </summary>
        public static readonly Dictionary<string, int> Buttons = new Dictionary<string, int>
        {
            { "a", 0 }, { "b", 1 }, { "back", 4 }, { "start", 6 },
            { "up", 11 }, { "down", 12 }, { "left", 13 }, { "right", 14 },
        };

        /// <summary>
        /// Lines such as "right 500" (hold the D-pad right for 500 ms) or "unplug", done in
        /// Update.
        /// </summary>
        public readonly ConcurrentQueue<string> Commands = new ConcurrentQueue<string>();

        readonly Dictionary<string, long> releaseTimes = new Dictionary<string, long>();
        int deviceIndex = -1;
        IntPtr joystick;

        [DllImport("SDL2")] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport("SDL2")] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport("SDL2")] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport("SDL2")] static extern int SDL_JoystickDetachVirtual(int deviceIndex);

        static VirtualPad()
        {
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            NativeLibrary.SetDllImportResolver(typeof(VirtualPad).Assembly,
                (name, assembly, path) => name == "SDL2" ? sdl : IntPtr.Zero);
        }

        public VirtualPad(Game game)
            : base(game)
        {
        }

        public void Attach()
        {
            deviceIndex = SDL_JoystickAttachVirtual(1, 6, 15, 0);
            joystick = SDL_JoystickOpen(deviceIndex);
        }

        public void Unplug()
        {
            SDL_JoystickDetachVirtual(deviceIndex);
        }

        public void Press(string button, bool down)
        {
            SDL_JoystickSetVirtualButton(joystick, Buttons[button], (byte)(down ? 1 : 0));
        }

        /// <summary>
        /// Attaches the pad on the first frame, then carries out the commands and lets go of
        /// each button once its time is up.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (deviceIndex < 0)
                Attach();

            long now = Environment.TickCount64;
            string line;
            while (Commands.TryDequeue(out line))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "unplug")
                    Unplug();
                else if (Buttons.ContainsKey(words[0]))
                {
                    Press(words[0], true);
                    releaseTimes[words[0]] = now + (words.Length > 1 ? long.Parse(words[1]) : 100);
                }
                else
                    Console.WriteLine("unknown: " + line);
            }

            foreach (string button in releaseTimes.Where(r => r.Value <= now).Select(r => r.Key).ToList())
            {
                Press(button, false);
                releaseTimes.Remove(button);
            }
        }
    }
}
