namespace Platform_Engine
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposing the game releases its graphics device when Run returns.
            using (var game = new Game1())
                game.Run();
        }
    }
}
