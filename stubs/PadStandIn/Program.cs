// A stand-in for a gamepad: starts the real game with a virtual pad attached, and presses its
// buttons as the lines typed on standard input ask.
using System;
using System.Threading;

namespace BeldaRel
{
    static class PadProgram
    {
        static void Main()
        {
            Console.WriteLine("Type a button and a time in ms (a, b, back, start, up, down, left, right; e.g. \"right 500\"), or \"unplug\".");
            using (BeldaRelGame game = new BeldaRelGame())
            {
                VirtualPad pad = new VirtualPad(game);
                game.Components.Add(pad);

                Thread reader = new Thread(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null)
                        pad.Commands.Enqueue(line);
                });
                reader.IsBackground = true;
                reader.Start();

                game.Run();
            }
        }
    }
}
