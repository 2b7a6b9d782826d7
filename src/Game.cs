#region Using Statements
using System;
#endregion

namespace Balls
{
    /// <summary>
    /// The main class.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Disposing the engine when Run returns releases graphics and content resources.
            using (Engine game = new Engine())
            {
                game.Run();
            }
        }
    }
}
