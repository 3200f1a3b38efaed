using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Platform_Engine
{
    /// <summary>
    /// Runs the game as Program does, one input line a frame, and returns what it printed. The game
    /// keeps static state, so the tests run one at a time and each starts from no saved rooms.
    /// </summary>
    static class GameRun
    {
        public static string Run(params string[] frames)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(string.Join("\n", frames) + "\n"));
            Console.SetOut(output);
            try
            {
                using (var game = new Game1())
                    game.Run();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
