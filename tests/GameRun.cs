using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Platform_Engine
{
    /// <summary>
    /// Runs the game as Program does, one input line a frame, and returns what it printed. The game
    /// keeps static state, so the tests run one at a time and each starts a new world.
    /// </summary>
    static class GameRun
    {
        public static string Run(params string[] frames)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(string.Concat(frames.Select(frame => frame + "\n"))));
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
            return output.ToString().Replace("\r", "");
        }

        /// <summary>
        /// Removes the rooms earlier tests saved and puts the editor back in its starting mode.
        /// </summary>
        public static void NewWorld()
        {
            foreach (string file in Directory.GetFiles(Path.Combine("Content", "Levels"), "L*.txt"))
                File.Delete(file);
            Editor.placementType = 0;
            Editor.usingLayer = 0;
            View.ClampRight = float.MaxValue;
        }

        public static string RoomFile(int x, int y)
        {
            return Path.Combine("Content", "Levels", "L" + x + y + ".txt");
        }

        /// <summary>
        /// Writes room (0,0): 4x3 cells with three layers, its start at (1,1) and a sign at (2,1)
        /// with the text as the file holds it.
        /// </summary>
        public static void WriteSignRoom(string signText)
        {
            string wall = "1,1,0,0,0,0,0,0,0";
            string walls = wall + "|" + wall + "|" + wall + "|" + wall;
            File.WriteAllLines(RoomFile(0, 0), new[] { "4,3,tileSheet,3,1,1", walls, wall + "|0,0,0,0,0,0,0,0,0|2,4,2,0,0,0,0,0,0," + signText + "|" + wall, walls });
        }
    }
}
