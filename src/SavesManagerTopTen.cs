using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

namespace Balls
{
    public partial class SavesManager
    {
        /// <summary>
        /// Trims HighScores.sav to ten records once it holds more: the last record, which is the
        /// session being played and is replaced by that session's next save, stays last, and the
        /// nine best of the others, ranked by level and then score as the High Scores screen ranks
        /// them, stay in their file order.
        /// </summary>
        public void ShaveOffNonTopTen(Engine GameEngine)
        {
            try
            {
                HighScoreDataPack[] HighScores = LoadHighScores();
                if (HighScores == null || HighScores.Length <= 10)
                {
                    return;
                }

                int Last = HighScores.Length - 1;
                List<int> Kept = Enumerable.Range(0, Last)
                    .OrderByDescending(i => HighScores[i].LevelReached)
                    .ThenByDescending(i => HighScores[i].Score)
                    .Take(9).OrderBy(i => i).ToList();
                Kept.Add(Last);

                // The header holds the session number of the last record, as SaveHighScores
                // writes it.
                string final = ":" + HighScores[Last].SesionID.ToString() + "             ";
                foreach (int i in Kept)
                {
                    int Mode = HighScores[i].Mode ? 1 : 0;
                    final += ": " + HighScores[i].SesionID + ";" + HighScores[i].Name + ";" + HighScores[i].LevelReached + ";" + HighScores[i].Restarts + ";" + HighScores[i].Score + ";" + Mode + ";";
                }

                result = m_Device.BeginOpenContainer("BallsNWalls", null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = m_Device.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                // One byte per char, as SaveHighScores writes and GetHighScoreData reads.
                byte[] bytes = final.Select(c => (byte)c).ToArray();
                Stream stream = container.OpenFile("HighScores.sav", FileMode.Create);
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
                container.Dispose();
            }
            catch (IOException)
            {
            }
            catch (GamerPrivilegeException)
            {
            }
        }
    }
}
