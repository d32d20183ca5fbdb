namespace Sample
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
            // Disposing the game at the end of the using block releases its graphics and audio
            // resources.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
