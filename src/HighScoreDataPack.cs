/*
 * Carries one high-score entry: player name, level reached, score, restart count, a game-mode flag
 * and a session id.
 */
namespace Balls
{
    public class HighScoreDataPack
    {
        public int LevelReached;
        public int Score;
        public int Restarts;
        public string Name;
        public int SesionID;
        /// <summary>
        /// HighScores shows false as Domination and true as Isolation.
        /// </summary>
        public bool Mode;
         
        /// <summary>
        /// Copies every field into a new object; the high-score sort swaps entries through this
        /// copy.
        /// </summary>
        public HighScoreDataPack(HighScoreDataPack copy)
        {
            LevelReached = copy.LevelReached;
            Score = copy.Score;
            Restarts = copy.Restarts;
            Name = copy.Name;
            Mode = copy.Mode;
            SesionID = copy.SesionID;
        }

        /// <summary>
        /// Without a session id argument, SesionID is set to -1.
        /// </summary>
        public HighScoreDataPack(string name, int levelreached, int score, int restarts, bool mode)
        {
            LevelReached = levelreached;
            Score = score;
            Restarts = restarts;
            Name = name;
            Mode = mode;
            SesionID = -1;
        }

        public HighScoreDataPack(string name, int levelreached, int score, int restarts, bool mode, int sesionID)
        {
            LevelReached = levelreached;
            Score = score;
            Restarts = restarts;
            Name = name;
            Mode = mode;
            SesionID = sesionID;
        }


    }
}
