/*
 * Creates the game, runs it until it exits, then disposes it.
 */
namespace BeldaRel
{
    static class Program
    {
        static void Main()
        {
            using (BeldaRelGame game = new BeldaRelGame())
                game.Run();
        }
    }
}
