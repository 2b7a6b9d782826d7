/*
 * Plays whole rounds through the state manager using EngineTest's Frame-based key, click and pad
 * helpers. It covers building walls in Domination and Isolation, losing lives, refused walls, the
 * pause menu, and the trial's stop after level five. Balls are stopped at fixed points with Hold
 * so each wall meets the same board on every run. Tests that read HighScores.sav first call
 * UseDevice and DeleteSave, so the only record is the one the game writes during the test.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Balls.Tests
{
    public class GameTests : EngineTest
    {
        public GameTests(EngineFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Walls grow horizontally by default, as the Domination test shows by filling below its
        /// wall. A right press before a click makes the next wall grow vertically, which is how
        /// each isolation layout splits its balls.
        /// </summary>
        void RightClick()
        {
            Frame(() => E.m_MouseState = new MouseState(0, 0, 0, ButtonState.Released, ButtonState.Released, ButtonState.Pressed, ButtonState.Released, ButtonState.Released));
        }

        [Fact]
        public void DominationWallFillsTheEmptySideAndEndsTheLevel()
        {
            // UseDevice gives the save system the disk and DeleteSave drops earlier tests'
            // records, so Assert.Single at the end sees only this run's save.
            UseDevice();
            DeleteSave();
            SetState(new DisplayHelpForDom());
            Frame(() => { });
            Key(Keys.Enter);
            PlayingGame game = Assert.IsType<PlayingGame>(Current);
            WallManager board = game.m_WallManager;
            Assert.Equal(GameMode.Domination, game.m_CurrentGameMode);
            Assert.Equal(1, game.m_LevelManager.m_CurrentLevel);
            // The only ball is held above y 160, so the wall clicked there leaves the whole lower
            // part without a ball.
            Hold(Assert.Single(board.m_Balls), 100, 115);

            // The board holds four walls before any click, as the restart test checks, so the new
            // wall is at index 4 and both its ends grow.
            Click(640, 160);
            Assert.Equal(1, game.m_WallsUsed);
            Wall wall = board.m_Walls[4];
            Assert.True(wall.m_ExtendingOne && wall.m_ExtendingTwo);
            // UpdateUntil gives up after 300 frames and returns whether the wall stopped, so a
            // stuck wall fails instead of hanging.
            Assert.True(UpdateUntil(() => !board.m_WallExtending, 300));
            Assert.True(wall.m_LockedOne && wall.m_LockedTwo);
            // Everything below the wall, where there is no ball, is filled.
            Assert.True(board.m_FilledPercent > 80);
            Assert.True(board.m_DrawingLevelEnd);

            // The first Space shows the bonuses, the second skips the stats, and the third leaves
            // for level 2, which writes the save.
            Key(Keys.Space);
            Assert.True(game.DisplayFinnalBonusesMode);
            Key(Keys.Space);
            Assert.True(game.SkippedStats);
            Key(Keys.Space);
            Assert.False(game.DisplayFinnalBonusesMode);
            Assert.Equal(2, game.m_LevelManager.m_CurrentLevel);
            HighScoreDataPack saved = Assert.Single(E.m_SaveSystem.LoadHighScores());
            Assert.Equal(2, saved.LevelReached);
            Assert.Equal(board.m_Score, saved.Score);
            // Domination saves Mode as false; the trial test reads true after Isolation.
            Assert.False(saved.Mode);
        }

        [Fact]
        public void IsolationEndsWhenEveryBallIsShutAwayAlone()
        {
            // Level 4 starts with three balls.
            PlayingGame game = StartGame(GameMode.Isolation, 4);
            WallManager board = game.m_WallManager;
            Assert.Equal(3, board.m_Balls.Count);
            // One ball above y 300 and two below it, on opposite sides of x 640.
            Hold(board.m_Balls[0], 100, 115);
            Hold(board.m_Balls[1], 100, 500);
            Hold(board.m_Balls[2], 1000, 500);

            // The horizontal wall at y 300 shuts the upper ball in alone. That is one isolated,
            // while two still share the lower part, so the level goes on.
            Click(640, 300);
            Assert.True(UpdateUntil(() => !board.m_WallExtending, 300));
            Assert.Equal(1, board.m_BallsIsolated);
            Assert.False(board.m_DrawingLevelEnd);

            // A vertical wall down from the first wall at x 640 splits the lower pair, so all
            // three are isolated and the level ends.
            RightClick();
            Click(640, 460);
            Assert.True(UpdateUntil(() => !board.m_WallExtending, 300));
            Assert.Equal(3, board.m_BallsIsolated);
            Assert.True(board.m_DrawingLevelEnd);
        }

        [Fact]
        public void BallShutAloneBesideAHalfWallIsIsolated()
        {
            PlayingGame game = StartGame(GameMode.Isolation, 1);
            WallManager board = game.m_WallManager;
            Ball ball = Assert.Single(board.m_Balls);
            // The ball sits 8 pixels above y 300, left of the click at x 1000. One growing half
            // meets it and dies while the other half locks, leaving a half wall.
            Hold(ball, 900, 292);
            Click(1000, 300);
            Assert.True(UpdateUntil(() => !board.m_WallExtending, 300));
            Assert.False(board.m_Walls[4].m_ActiveOne);
            Assert.True(board.m_Walls[4].m_LockedTwo);

            // The flood right of the new wall splits at the half wall's end, and its blocks
            // overlap around the ball.
            Hold(ball, 700, 400);
            RightClick();
            Click(383, 300);
            Assert.True(UpdateUntil(() => !board.m_WallExtending, 300));
            Assert.Equal(1, board.m_BallsIsolated);
            Assert.True(board.m_DrawingLevelEnd);
        }

        [Fact]
        public void BallOnAGrowingHalfCostsALifeAndAtNoLivesSpaceRestarts()
        {
            PlayingGame game = StartGame(GameMode.Domination, 1);
            WallManager board = game.m_WallManager;
            // Held at y 292, just above the horizontal wall clicked at y 300 and left of x 640, so
            // one growing half strikes the ball.
            Hold(board.m_Balls[0], 400, 292);
            // With one life and 30 points the hit shows both costs: lives drop to 0 and 10 points
            // are taken, leaving 20.
            board.m_LivesLeft = 1;
            board.m_Score = 30;

            Click(640, 300);
            Assert.True(UpdateUntil(() => board.m_LivesLeft == 0, 100));
            Assert.Equal(20, board.m_Score);
            Assert.False(board.m_Walls[4].m_ActiveOne);
            Assert.True(board.m_Walls[4].m_ActiveTwo);
            Assert.True(UpdateUntil(() => board.m_Dead, 2));

            // Space at no lives restarts the level. The restart count rises, level 1's two lives
            // and one ball return, and the struck wall is gone, leaving the four border walls.
            Key(Keys.Space);
            Assert.False(board.m_Dead);
            Assert.Equal(1, game.m_TimesRepeated);
            Assert.Equal(2, board.m_LivesLeft);
            Assert.Single(board.m_Balls);
            Assert.Equal(4, board.m_Walls.Count);
        }

        [Fact]
        public void WallOverFilledSpaceOrAnotherWallIsRefused()
        {
            PlayingGame game = StartGame(GameMode.Domination, 1);
            WallManager board = game.m_WallManager;
            Hold(board.m_Balls[0], 100, 115);
            // The ball is above the wall at y 400, so the part below it fills once the wall locks.
            Click(640, 400);
            // Only one wall grows at a time.
            Click(300, 200);
            Assert.True(UpdateUntil(() => !board.m_WallExtending, 300));
            int walls = board.m_Walls.Count;

            // (300, 400) lies on the finished wall and (300, 550) in the filled part below it.
            // Neither starts a wall or counts as used.
            Click(300, 400);
            Click(300, 550);
            Assert.Equal(1, game.m_WallsUsed);
            Assert.Equal(walls, board.m_Walls.Count);
            Assert.False(board.m_WallExtending);
        }

        [Fact]
        public void PauseFreezesTheBoardAndItsMenuResumesRestartsOrExits()
        {
            UseDevice();
            DeleteSave();
            PlayingGame game = StartGame(GameMode.Domination, 1);
            Ball ball = game.m_WallManager.m_Balls[0];
            // With two pads connected a key press still counts once.
            GamePadState connected = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, new Buttons[0]);
            Frame(() => { E.m_KeyboardState = new KeyboardState(Keys.Escape); E.m_One_GamepadState = E.m_Two_GamepadState = connected; });
            Assert.True(game.m_Paused);
            // Five empty frames leave the paused ball exactly where it was.
            Vector2 at = ball.m_Position;
            UpdateUntil(() => false, 5);
            Assert.Equal(at, ball.m_Position);

            // Enter on the first pause item resumes, and the same Frame's Update already moves the
            // ball.
            Key(Keys.Enter);
            Assert.False(game.m_Paused);
            Assert.NotEqual(at, ball.m_Position);

            // A wall is started, then Escape, one Down and Enter pick the second item, which
            // restarts the level: one restart, and the used wall is reset to 0.
            Click(640, 400);
            Key(Keys.Escape);
            Key(Keys.Down);
            Key(Keys.Enter);
            Assert.False(game.m_Paused);
            Assert.Equal(1, game.m_TimesRepeated);
            Assert.Equal(0, game.m_WallsUsed);

            // Three Downs reach the fourth item, which leaves to the menu and saves the game with
            // its one restart at level 1.
            Key(Keys.Escape);
            Key(Keys.Down);
            Key(Keys.Down);
            Key(Keys.Down);
            Key(Keys.Enter);
            Assert.IsType<MenuState>(Current);
            HighScoreDataPack saved = Assert.Single(E.m_SaveSystem.LoadHighScores());
            Assert.Equal(1, saved.Restarts);
            Assert.Equal(1, saved.LevelReached);
        }

        [Fact]
        public void FinishingLevelFiveInTheTrialHoldsTheGameUntilBought()
        {
            UseDevice();
            DeleteSave();
            PlayingGame game = StartGame(GameMode.Isolation, 5);
            // Marking the level as ended lets three Spaces pass the bonus and stats screens.
            // Finishing level five in the trial then hands over to BuyMe instead of level six.
            game.m_WallManager.m_DrawingLevelEnd = true;
            Key(Keys.Space);
            Key(Keys.Space);
            Key(Keys.Space);
            BuyMe buy = Assert.IsType<BuyMe>(Current);
            // BuyMe keeps the paused game and the level it would have started, 6, to return to.
            Assert.Same(game, buy.OldPlayingGameState);
            Assert.Equal(6, buy.LevelTrialEndedAt);
            // While the trial lasts, BuyMe stays up and nothing is saved.
            UpdateUntil(() => false, 3);
            Assert.IsType<BuyMe>(Current);
            Assert.Null(E.m_SaveSystem.LoadHighScores());

            // Bonuses set while waiting are added once play resumes, so the score and the saved
            // score are the old score plus 100.
            game.BonusesthisRound = 100;
            int score = game.m_WallManager.m_Score;
            // With the trial over, the next frame hands back the same game object, past its bonus
            // screen, with level 6 saved.
            Guide.IsTrialMode = false;
            Frame(() => { });
            Assert.Same(game, Current);
            Assert.False(game.DisplayFinnalBonusesMode);
            Assert.Equal(score + 100, game.m_WallManager.m_Score);
            HighScoreDataPack saved = Assert.Single(E.m_SaveSystem.LoadHighScores());
            Assert.Equal(6, saved.LevelReached);
            Assert.Equal(score + 100, saved.Score);
            Assert.True(saved.Mode);
        }
    }
}
