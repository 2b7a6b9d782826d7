/*
 * Exercises the high-score save system through the engine's SavesManager. Each test picks a
 * storage device and deletes any earlier save, or starts with no device, then calls SaveHighScores
 * and checks what LoadHighScores and GetLastSesionID return. Together they show that a save from
 * the stored session replaces that session's record, that any other session is renumbered one past
 * the stored one, which records survive past ten, and how a hand-written save file is read.
 */
using System;
using Xunit;

namespace Balls.Tests
{
    public class SaveTests : EngineTest
    {
        public SaveTests(EngineFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Keeps the stored order, so the array assertions below also check record order.
        /// </summary>
        static int[] Sessions(HighScoreDataPack[] records)
        {
            return Array.ConvertAll(records, r => r.SesionID);
        }

        [Fact]
        public void SavesRoundTripAndASessionReplacesItsOwnRecord()
        {
            UseDevice();
            DeleteSave();
            SavesManager saves = E.m_SaveSystem;
            saves.SaveHighScores(E, 1, 3, 2, 50, 1, 1);
            HighScoreDataPack first = Assert.Single(saves.LoadHighScores());
            // The saved name comes back as PC.
            Assert.Equal((1, "PC", 3, 2, 50, true), (first.SesionID, first.Name, first.LevelReached, first.Restarts, first.Score, first.Mode));
            Assert.Equal(1, saves.GetLastSesionID());

            // Same session 1 again, so the record is overwritten in place rather than added.
            saves.SaveHighScores(E, 1, 4, 2, 70, 1, 1);
            HighScoreDataPack replaced = Assert.Single(saves.LoadHighScores());
            Assert.Equal((4, 70), (replaced.LevelReached, replaced.Score));

            // A session other than the stored one is numbered one past it.
            saves.SaveHighScores(E, 7, 1, 0, 5, 0, 1);
            // The new record is numbered 2, not 7, and is stored after the first one.
            Assert.Equal(new[] { 1, 2 }, Sessions(saves.LoadHighScores()));
            Assert.Equal(2, saves.GetLastSesionID());
        }

        [Fact]
        public void PastTenRecordsTheNineBestAndTheNewestStay()
        {
            UseDevice();
            DeleteSave();
            SavesManager saves = E.m_SaveSystem;
            for (int session = 1; session <= 10; session++)
            {
                // Session 7 gets level 3 but score 0, while session 3 gets level 2 and score 1,
                // the weakest of the ten.
                int level = session == 7 ? 3 : 2;
                int score = session == 3 ? 1 : session == 7 ? 0 : session * 10;
                saves.SaveHighScores(E, session, level, 0, score, 0, 1);
            }
            Assert.Equal(10, saves.LoadHighScores().Length);

            // The eleventh record has level 1 and score 0. Session 3 is dropped instead, so the
            // newest record stays even when it is the worst.
            saves.SaveHighScores(E, 11, 1, 0, 0, 0, 1);
            HighScoreDataPack[] kept = saves.LoadHighScores();
            Assert.Equal(new[] { 1, 2, 4, 5, 6, 7, 8, 9, 10, 11 }, Sessions(kept));
            Assert.Equal(11, saves.GetLastSesionID());

            // The newest record is still the session's own, so its next save replaces it.
            saves.SaveHighScores(E, 11, 2, 0, 500, 0, 1);
            kept = saves.LoadHighScores();
            Assert.Equal(10, kept.Length);
            Assert.Equal((11, 500), (kept[9].SesionID, kept[9].Score));
        }

        [Fact]
        public void SaveFileParsingAndNoDevice()
        {
            // No device is chosen here: loading gives null, the counter reads 0, and saving must
            // not throw.
            SavesManager saves = E.m_SaveSystem;
            Assert.Null(saves.LoadHighScores());
            Assert.Equal(0, saves.GetLastSesionID());
            saves.SaveHighScores(E, 1, 1, 0, 0, 0, 1);

            UseDevice();
            DeleteSave();
            Assert.Null(saves.LoadHighScores());
            Assert.Equal(0, saves.GetLastSesionID());

            // Padding pieces between records are passed over; any mode but 0 is Isolation.
            WriteSave(":x             ::    : 4;Ann;5;1;300;2;:   : 9;Bo;1;0;7;0;");
            HighScoreDataPack[] records = saves.LoadHighScores();
            // Fields are session;name;level;restarts;score;mode, and the blank pieces yield no
            // records.
            Assert.Equal(2, records.Length);
            Assert.Equal(("Ann", 5, 1, 300, true), (records[0].Name, records[0].LevelReached, records[0].Restarts, records[0].Score, records[0].Mode));
            Assert.False(records[1].Mode);
            // An unreadable header counts as no session.
            Assert.Equal(0, saves.GetLastSesionID());
        }
    }
}
