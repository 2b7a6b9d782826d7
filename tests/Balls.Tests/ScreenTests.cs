/*
 * Drives the game's screens frame by frame and through simulated key and pad presses, checking
 * which GameState is current after each step. The tests cover splash timing in trial and full
 * mode, the title screen claiming the controlling pad and a storage device, where each main-menu
 * row leads, exiting and buying, and the high-score table's sort order. Tests that need the full
 * version set Guide.IsTrialMode to false themselves, and the other tests expect trial mode at
 * their start.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Balls.Tests
{
    public class ScreenTests : EngineTest
    {
        public ScreenTests(EngineFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Each RunOneFrame is one engine update, and the splash timings below are counted in these
        /// frames.
        /// </summary>
        void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                E.RunOneFrame();
            }
        }

        [Fact]
        public void TrialStartShowsSplashThenBuyScreenThenTitle()
        {
            SetState(new Splash1());
            // The splash lasts exactly 300 frames: it is still current after 299 and gone on the
            // next frame.
            RunFrames(299);
            Assert.IsType<Splash1>(Current);
            RunFrames(1);
            BuyMe buy = Assert.IsType<BuyMe>(Current);
            // m_ISSPLASH marks this buy screen as part of the start-up sequence rather than a menu
            // choice.
            Assert.True(buy.m_ISSPLASH);

            // The first update on the buy screen ignores Enter, so the press that led there does
            // not leave it.
            RunFrames(1);
            Key(Keys.Enter);
            MenuState title = Assert.IsType<MenuState>(Current);
            Assert.True(title.FirstRun);
        }

        [Fact]
        public void FullVersionStartShowsSecondSplashThenTitle()
        {
            Guide.IsTrialMode = false;
            SetState(new Splash1());
            // In the full version the first splash gives way after 300 + 109 + 1 = 410 frames, not
            // 300.
            RunFrames(300);
            Assert.IsType<Splash1>(Current);
            RunFrames(109);
            Assert.IsType<Splash1>(Current);
            RunFrames(1);
            Assert.IsType<BuyMe>(Current);
            // The BuyMe that follows leaves for the title after a single frame, with no key
            // pressed.
            RunFrames(1);
            Assert.True(Assert.IsType<MenuState>(Current).FirstRun);
        }

        [Fact]
        public void TitleTakesTheControllingPadAndAStorageDevice()
        {
            MenuState title = new MenuState();
            title.FirstRun = true;
            SetState(title);
            // Space on the keyboard claims controller One and also acquires a storage device.
            Key(Keys.Space);
            Assert.False(title.FirstRun);
            Assert.Equal(PlayerIndex.One, E.m_MASTERINDEX);
            Assert.NotNull(E.m_SaveSystem.m_Device);

            // The device is cleared so the next step shows that a pad press acquires one too.
            E.m_SaveSystem.m_Device = null;
            title.FirstRun = true;
            Pad(PlayerIndex.Two, Buttons.Start);
            Assert.False(title.FirstRun);
            Assert.Equal(PlayerIndex.Two, E.m_MASTERINDEX);
            Assert.Equal(2, E.m_MASTERINDEXNUMBER);
            Assert.NotNull(E.m_SaveSystem.m_Device);
        }

        /// <summary>
        /// Builds a fresh menu, applies the moves, presses Enter and returns the screen that
        /// results.
        /// </summary>
        GameState EnterOnRow(params Keys[] moves)
        {
            SetState(new MenuState());
            foreach (Keys move in moves)
            {
                Key(move);
            }
            Key(Keys.Enter);
            return Current;
        }

        [Fact]
        public void MenuRowsLeadWhereTheyShould()
        {
            Assert.IsType<DisplayHelpForDom>(EnterOnRow(Keys.Up));
            Assert.IsType<DisplayHelpForIso>(EnterOnRow(Keys.Down));
            // The trial skips High Scores: two steps down is the buy offer, and it stops there.
            BuyMe offer = Assert.IsType<BuyMe>(EnterOnRow(Keys.Down, Keys.Down, Keys.Down, Keys.Down));
            Assert.True(offer.m_ExitOnLeave);
            Assert.IsType<DisplayHelpForIso>(EnterOnRow(Keys.Down, Keys.Down, Keys.Up));

            Guide.IsTrialMode = false;
            // In the full version the High Scores row is present, so two steps down reach it.
            Assert.IsType<HighScores>(EnterOnRow(Keys.Down, Keys.Down));

            MenuState menu = new MenuState();
            SetState(menu);
            // Escape returns the menu to its press-start title state.
            Key(Keys.Escape);
            Assert.True(menu.FirstRun);

            // A backdrop ball already part past the bottom edge bounces back.
            Ball ball = Field<WallManager>(menu, "m_WallManager").m_Balls[0];
            Hold(ball, 600, E.m_ScreenHeight - 5);
            ball.m_Velocity = new Vector2(1, 3);
            ball.m_Direction = new Vector2(1, 1);
            // The condition is never true, so this runs all 20 updates.
            UpdateUntil(() => false, 20);
            Assert.True(ball.m_Position.Y < E.m_ScreenHeight - 5);
        }

        bool ExitAsked()
        {
            // Game.Exit only sets this private flag, so the test reads it instead of ending the
            // process.
            return Field<bool>(E, "_shouldExit");
        }

        void ForgetExit()
        {
            // Both flags are cleared so the engine from the shared fixture keeps updating and
            // drawing in later tests.
            typeof(Microsoft.Xna.Framework.Game).GetField("_shouldExit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(E, false);
            typeof(Microsoft.Xna.Framework.Game).GetField("_suppressDraw", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(E, false);
        }

        [Fact]
        public void ExitEndsTheFullGameAndOffersTheTrialFirst()
        {
            try
            {
                // In the trial, the exit row shows the buy offer first, and only leaving it with
                // Enter asks to exit.
                Assert.IsType<BuyMe>(EnterOnRow(Keys.Down, Keys.Down));
                Assert.False(ExitAsked());
                Key(Keys.Enter);
                Assert.True(ExitAsked());
                ForgetExit();

                Guide.IsTrialMode = false;
                // In the full version three steps down reach the exit row, and Enter asks to exit
                // at once.
                EnterOnRow(Keys.Down, Keys.Down, Keys.Down);
                Assert.True(ExitAsked());
            }
            finally
            {
                ForgetExit();
            }
        }

        [Fact]
        public void BuyRequestNeedsASignedInLiveGamer()
        {
            SetState(new Splash1());
            // Buy requests report through Console.Out, so output is captured and restored in
            // finally.
            TextWriter console = Console.Out;
            StringWriter said = new StringWriter();
            Console.SetOut(said);
            try
            {
                // Controller One has no signed-in gamer, so it gets the refusal and the store is
                // never asked for.
                Pad(PlayerIndex.One, Buttons.X);
                Assert.Contains("Please use a different controller to buy", said.ToString());
                Assert.DoesNotContain("store", said.ToString());

                Gamer.SignedInGamers.Add(new SignedInGamer("Player", PlayerIndex.Two, false, true));
                Pad(PlayerIndex.Two, Buttons.X);
                Assert.Contains("store was asked for by controller Two", said.ToString());
                // Asking for the store does not by itself end trial mode.
                Assert.True(Guide.IsTrialMode);
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void HighScoresScreenSortsByLevelThenScore()
        {
            Guide.IsTrialMode = false;
            UseDevice();
            DeleteSave();
            HighScores empty = new HighScores();
            SetState(empty);
            HighScoreDataPack[] rows = Field<HighScoreDataPack[]>(empty, "m_HighScores");
            // With no save, the table shows one placeholder row.
            Assert.Equal("No High Scores For This Xbox Profile", Assert.Single(rows).Name);

            // Session 1 is level 2 with score 50, session 2 is level 4 with score 10, and session
            // 3 is level 2 with score 90. Sorting by level first puts 2 on top, and score then
            // ranks 3 above 1.
            WriteSave(":3             : 1;PC;2;0;50;0;: 2;PC;4;1;10;1;: 3;PC;2;0;90;0;");
            HighScores table = new HighScores();
            SetState(table);
            rows = Field<HighScoreDataPack[]>(table, "m_HighScores");
            Assert.Equal(new[] { 2, 3, 1 }, Array.ConvertAll(rows, r => r.SesionID));

            Key(Keys.Escape);
            Assert.IsType<MenuState>(Current);
        }
    }
}
