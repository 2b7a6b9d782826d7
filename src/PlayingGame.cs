/*
 * Runs one round of a wall-building ball game as a game state. When the state starts it sets up
 * the play area and the two managers. Each frame it reads pad, keyboard and mouse input, then
 * draws the board, the HUD, the pause menu and the end-of-level score tally. ProcessInput feeds
 * each connected pad through ProcHelper, which moves a cursor, creates walls through WallManager,
 * switches the wall direction and drives pause, restart, continue and exit. UpdateState advances
 * the WallManager only while unpaused, and DrawState counts the frames that time the level banner
 * and the tally rows. The bonus total worked out while drawing is only added to the score when the
 * player continues.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;
using System;

namespace Balls
{
    /// <summary>
    /// The engine calls StartState once, then ProcessInput, UpdateState and DrawState. The public
    /// fields are shared between the input, update and draw paths, so a flag set while handling
    /// input (m_Paused, DisplayFinnalBonusesMode) changes what the next draw shows.
    /// </summary>
    class PlayingGame : GameState
    {
        /// <summary>
        /// Pad-driven cursor in screen pixels. ProcHelper moves it by the left stick and clamps it
        /// inside the bordered play area. DrawState draws the wall preview here when any pad is
        /// connected, and at the mouse otherwise. Only StartState recenters it, so it keeps its
        /// place between levels.
        /// </summary>
        public Vector2 m_XboxCursorPosition;

        /// <summary>
        /// Holds the walls, balls, score, lives, fill percent, isolated-ball count and the dead and
        /// level-end flags that this state reads and writes; it is created in StartState.
        /// </summary>
        public WallManager m_WallManager;
        /// <summary>
        /// Owns the current level number; SetLevel, ResetLevel and AdvanceLevel are each handed
        /// m_WallManager so they can rebuild the board.
        /// </summary>
        public LevelManager m_LevelManager;
        /// <summary>
        /// Length unit for new walls and for the preview. A wall is m_BarCursorWidth +
        /// m_BarCursorWidth / 2 pixels long (integer math) and m_WallSize thick. This value also
        /// sets how far the cursor clamps pull in from the border.
        /// </summary>
        public int m_BarCursorWidth;
        /// <summary>
        /// Speed passed to every new Wall; StartState sets it by game mode.
        /// </summary>
        public int m_WallSpeed;
        /// <summary>
        /// Thickness in pixels of each new wall and of the preview outline.
        /// </summary>
        public int m_WallSize;
        /// <summary>
        /// True when the next wall grows left and right, false when it grows up and down. It picks
        /// the rectangle shape, texture and color for created walls and for the preview.
        /// </summary>
        public bool ExtendHorizontal;
        /// <summary>
        /// Flipped by each press of the N key during play.
        /// </summary>
        public bool m_DrawWalls;
        /// <summary>
        /// First level loaded by StartState; a value of zero or below is replaced with 1 there.
        /// </summary>
        public int StartLevelAtThis = 1;
        /// <summary>
        /// Picks the wall speed, the HUD's second line and the high-score mode index, and is passed
        /// to WallManager's Update and Draw. SetGameMode stores it; StartState reads it.
        /// </summary>
        public GameMode m_CurrentGameMode;
        /// <summary>
        /// Lets PlayStatFinish play once per tally. It is set when the continue prompt first draws
        /// and cleared when the next level starts.
        /// </summary>
        public bool FinishedWithStatsLastFram;
        public int LastXboxX;
        public int LastXboxY;
        public Effect m_BlackNWhite;
        /// <summary>
        /// Restart count, shown as "Restarts" in the HUD and saved with high scores. It grows on
        /// every restart, whether after death or from the pause menu.
        /// </summary>
        public int m_TimesRepeated;
        /// <summary>
        /// Walls that WallManager.Add accepted this level. Each one costs 10 points in the tally.
        /// It returns to 0 when a level starts, restarts or is continued past.
        /// </summary>
        public int m_WallsUsed;

        /// <summary>
        /// While true, ProcHelper runs only the pause menu and UpdateState stops advancing the
        /// board. It is set by Escape, Back, Start, the big button, or by the system guide being
        /// visible.
        /// </summary>
        public bool m_Paused = false;
        /// <summary>
        /// Highlighted pause-menu row: 0 resume, 1 restart level, 2 exit to menu; the Up and Down
        /// handling clamps it to that range.
        /// </summary>
        public int m_Selection;

        /// <summary>
        /// True while the end-of-level tally is shown. It blocks play input and the wall preview,
        /// and it makes Start or Space either skip the tally or continue to the next level.
        /// </summary>
        public bool DisplayFinnalBonusesMode;
        /// <summary>
        /// Frame count for the tally. DrawState adds 1 on every draw, and ProcHelper zeroes it when
        /// the tally begins. Row one shows from frame 0 and later rows after frames 20, 40, 60, 80
        /// and 100. The final score shows after 125 and the continue prompt after 150.
        /// </summary>
        public int bonusDrawcounter;
        /// <summary>
        /// Total from the last DrawBonuses call: the revealed bonuses minus the wall penalty. It is
        /// added to m_WallManager.m_Score when the player continues.
        /// </summary>
        public int BonusesthisRound;

        /// <summary>
        /// Frames since the level started, counted up in DrawState. DrawLevelStart holds the banner
        /// still for 70 frames and then splits it apart.
        /// </summary>
        public int LevelStartedCounter;
        /// <summary>
        /// Image drawn by DrawBuyMe, loaded in StartState.
        /// </summary>
        public Texture2D PressX;

        /// <summary>
        /// Set when the player skips the tally. The rows then revealed all in one frame do not each
        /// play a click.
        /// </summary>
        public bool SkippedStats;

        /// <summary>
        /// Flags marking that a tally row's click has already happened, so each row clicks at most
        /// once per tally; StartState and the continue path clear them all.
        /// </summary>
        public bool StatDisplay1;
        public bool StatDisplay2;
        public bool StatDisplay3;
        public bool StatDisplay4;
        public bool StatDisplay5;
        public bool StatDisplay6;
        public bool StatDisplay7;
        public bool StatDisplay8;

        /// <summary>
        /// Lets PlayLevelStart play once, on the first frame the banner splits; StartState and the
        /// continue path clear it.
        /// </summary>
        public bool FirstTimeLevelStart;

        /// <summary>
        /// Does no setup. The fields get their values in StartState and SetGameMode, since those
        /// need the engine's content and screen size.
        /// </summary>
        public PlayingGame()
        {
            
        }

        //Called when the state has been put in charge. This will only be called one time, when the state has been put on the top. Reset variables, load data, etc.
        public override void StartState(ref Engine GameEngine)
        {
            // Clears every per-banner and per-tally flag so a new round plays the level-start
            // sound and marks no tally row as shown.
            FirstTimeLevelStart = false;

            SkippedStats = false;

            StatDisplay1 = false;
            StatDisplay2 = false;
            StatDisplay3 = false;
            StatDisplay4 = false;
            StatDisplay5 = false;
            StatDisplay6 = false;
            StatDisplay7 = false;
            StatDisplay8 = false;

            FinishedWithStatsLastFram = false;
            if (StartLevelAtThis <= 0)
            {//Start level is invalid
                StartLevelAtThis = 1;//Make it the first level
            }

            // Fresh counters for the first level. bonusDrawcounter is zeroed too, because
            // DrawState keeps incrementing it even outside the tally.
            BonusesthisRound = 0;
            m_WallsUsed = 0;
            bonusDrawcounter = 0;
            
            //Create the buffers on each size of the game area
            int m_WidthBuffer = (int)(GameEngine.m_ScreenWidth * 0.07);
            // Play-area margins are 7% of each screen dimension, truncated to int; at 1280x720
            // that is 89 and 50 pixels.
            int m_HeightBuffer = (int)(GameEngine.m_ScreenHeight * 0.07);

            // The HUD gets 15% of the height in total. ProcHelper and DrawBorder add 7.5% to the
            // top margin and subtract the same margin from the bottom, so half of it lies above
            // the play area and half below.
            float m_HeightAllocatedForStats = 0.15f;

            DisplayFinnalBonusesMode = false;

            // The pad cursor starts at screen center.
            m_XboxCursorPosition = new Vector2(GameEngine.m_ScreenWidth / 2, GameEngine.m_ScreenHeight / 2);

            //Load data
            PressX = GameEngine.Content.Load<Texture2D>("Sprites//PressX");
            //Create game options based on game mode.
            if (m_CurrentGameMode == GameMode.Domination)
            {
                // Domination walls move at 7 and Isolation walls at 5; any other mode leaves
                // m_WallSpeed at whatever it already held.
                m_WallSpeed = 7;
                
            }
            else if (m_CurrentGameMode == GameMode.Isolation)
            {
                m_WallSpeed = 5;
            }

            m_WallSize = 18;
            // m_BarCursorWidth is first set to half the wall size and then overwritten with
            // Wall.Extra, so Wall.Extra is the value in use.
            m_BarCursorWidth = m_WallSize / 2;
            m_BarCursorWidth = Wall.Extra;
            // A new round starts with horizontal walls, wall display on, unpaused, and Resume
            // highlighted in the menu.
            ExtendHorizontal = true;
            m_DrawWalls = true;

            m_Paused = false;
            // The WallManager built next gets the play area in square pixels: (width - 2 * width
            // margin) * (height - 2 * height margin - 15% of height). At 1280x720 that is 1102 *
            // 512 = 564224, the same rectangle DrawBorder frames.
            m_Selection = 0;

            //Create a list of overlays used by walls.
            List<SpriteFont> OverLayList = new List<SpriteFont>();
            //Add the terrain font
            OverLayList.Add(GameEngine.Content.Load<SpriteFont>("Fonts//Font"));
            //Create the wall manager and give it all the needed data
            m_WallManager = new WallManager(GameEngine,
                GameEngine.Content.Load<Texture2D>("Sprites//Blank"),
                GameEngine.Content.Load<Texture2D>("Sprites//Blank"),
                OverLayList,
                Color.White,
                5,
                (GameEngine.m_ScreenWidth - m_WidthBuffer * 2) * (GameEngine.m_ScreenHeight - m_HeightBuffer * 2 - (int)(GameEngine.m_ScreenHeight * m_HeightAllocatedForStats)),
                GameEngine.Content.Load<Texture2D>("Sprites//Blank"),
                GameEngine.m_ScreenWidth,
                GameEngine.m_ScreenHeight);

            //Create a level Manager. Give it all the data needed.
            m_LevelManager = new LevelManager(GameEngine.m_ScreenWidth,
                GameEngine.m_ScreenHeight,
                GameEngine.Content.Load<Texture2D>("Sprites//Ball"));

            //Set the level
            if (StartLevelAtThis >= 1)
            {
                //Start where ever the base level was set
                m_LevelManager.SetLevel(m_WallManager, StartLevelAtThis);
            }
            else
            {
                m_LevelManager.SetLevel(m_WallManager, 1);
            }
        }

        /// <summary>
        /// Call before StartState, which reads m_CurrentGameMode to choose the wall speed.
        /// </summary>
        public void SetGameMode(GameMode CurrentGameMode)
        {
            m_CurrentGameMode = CurrentGameMode;
        }

        /// <summary>
        /// Handles one input source per call. gameContrl 1 to 4 chooses which pad's current and
        /// previous states are read, and any other value reads pad one. Keyboard and mouse are read
        /// on every call. A press counts only on its edge: down now and up in the previous state.
        /// First, Start or Space steps through the tally, level-end and death screens and returns
        /// early. After that comes play input, or else pause-menu input. OldExtendHorizontal is the
        /// direction from before any pad was processed this frame.
        /// </summary>
        public void ProcHelper(Engine GameEngine, GameTime gameTime, bool Paused, int gameContrl, bool OldExtendHorizontal)
        {
            // The system guide overlay forces a pause. This check comes before every early return,
            // so it applies on every screen.
            if (Guide.IsVisible == true)
            {//The guide is visible, so pause the game
                m_Paused = true;
            }

            //This method is made to process the input so the processing does not have to be done 4 times for each mode. this way it will automatically support any connected controller
            GamePadState m_localGamepadState = GameEngine.m_One_GamepadState;
            // These defaults mean a gameContrl value outside 1 to 4 reads pad one.
            GamePadState m_localOld_GamepadState = GameEngine.m_One_oldGamepadState;

            if (gameContrl == 1)
            {
                 m_localGamepadState = GameEngine.m_One_GamepadState;
                 m_localOld_GamepadState = GameEngine.m_One_oldGamepadState;
            }

            if (gameContrl == 2)
            {
                 m_localGamepadState = GameEngine.m_Two_GamepadState;
                 m_localOld_GamepadState = GameEngine.m_Two_oldGamepadState;
            }

            if (gameContrl == 3)
            {
                 m_localGamepadState = GameEngine.m_Three_GamepadState;
                 m_localOld_GamepadState = GameEngine.m_Three_oldGamepadState;
            }

            if (gameContrl == 4)
            {
                 m_localGamepadState = GameEngine.m_Four_GamepadState;
                 m_localOld_GamepadState = GameEngine.m_Four_oldGamepadState;
            }

            // Only while unpaused can Start or Space advance the end-of-level screens; a paused
            // game reaches the menu code further down instead.
            if (m_Paused == false)
            {//If the game is not paused, then go into normal processing mode

                // When none of the three screens below applies, nothing here happens. The same
                // Start press then falls through to the pause check in the play branch and pauses
                // the game.
                if (((m_localGamepadState.IsButtonDown(Buttons.Start)) && (m_localOld_GamepadState.IsButtonDown(Buttons.Start) == false))
                        || ((GameEngine.m_KeyboardState.IsKeyDown(Keys.Space)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Space) == false)))
                {//The space key or the start button started new as been pressed
                    if (DisplayFinnalBonusesMode == true)
                    {//We are in the middle of displaying bonuses
                        // A press before the counter passes 175 jumps it to 5125, past every row
                        // threshold, so the next draw shows the whole tally. A press after that
                        // continues. Example: a press at frame 60 skips, and a press at frame 180
                        // continues. The prompt appears after frame 150, so a press between 151
                        // and 175 still only skips.
                        if (bonusDrawcounter <= 175)
                        {//We are not done displaying the bonuses, so just skip to the end of the display cycle
                            // One click for the skip; SkippedStats then silences the per-row
                            // clicks that would otherwise all fire in the next frame.
                            GameEngine.m_SoundSystem.PlayStatClick();
                            SkippedStats = true;
                            //Increase the draw counter to the end of the statistic bonus displaying cycle
                            bonusDrawcounter = 5125;
                        }
                        else
                        {//We are done displaying the stat bonuses so continue to the next level
                            // Leaving the tally clears every per-level flag and counter, so the
                            // next level replays the banner, its sound and a fresh tally.
                            FirstTimeLevelStart = false;

                            SkippedStats = false;
                            StatDisplay1 = false;
                            StatDisplay2 = false;
                            StatDisplay3 = false;
                            StatDisplay4 = false;
                            StatDisplay5 = false;
                            StatDisplay6 = false;
                            StatDisplay7 = false;
                            StatDisplay8 = false;

                            FinishedWithStatsLastFram = false;

                            GameEngine.m_SoundSystem.PlayStatClick();
                            // A zero counter restarts the banner animation in DrawLevelStart.
                            this.LevelStartedCounter = 0;
                            DisplayFinnalBonusesMode = false;
                            this.m_WallManager.m_DrawingLevelEnd = false;//We are no longer showing the level has ended. Either play has start or it is the end of the game.

                            //Check first to see if they have passed the level that the trial ends at
                            bool PlayedtheFinalLevelofTrial = m_LevelManager.AdvanceLevel(m_WallManager, GameEngine);

                            // When AdvanceLevel returns true, a BuyMe state takes over. It is
                            // given this state and the level number. On this path the tally total
                            // is not added to the score and nothing is saved.
                            if (PlayedtheFinalLevelofTrial == true)
                            {//The player has played the final level of trial mode, so present the buy screen
                                BuyMe BuyMe = new BuyMe();
                                BuyMe.OldPlayingGameState = this;
                                BuyMe.LevelTrialEndedAt = m_LevelManager.m_CurrentLevel;//Give the buyme state the level that the player finished on
                                GameEngine.m_GameStateManager.SetState(BuyMe, GameEngine);//Take the player to the Buy Me screen

                            }
                            else
                            {
                                // The next level starts with no walls used and a fresh tally
                                // counter.
                                m_WallsUsed = 0;
                                bonusDrawcounter = 0;
                                // After the tally has run past frame 175, BonusesthisRound
                                // includes every bonus row and the wall penalty, so it can lower
                                // the score if the penalty is larger. Example: level 3, 2 lives, 1
                                // ball isolated, 82.7% filled, 4 walls: 45 + 100 + 40 + 246 - 40 =
                                // 391 added.
                                m_WallManager.m_Score = m_WallManager.m_Score + BonusesthisRound;
                                // This maps the mode for the high-score save: Domination is 0, and
                                // any other mode is 1. The pause-menu exit below passes
                                // (int)m_CurrentGameMode instead.
                                int Mode = 0;
                                if (m_CurrentGameMode == GameMode.Domination)
                                {
                                    Mode = 0;
                                }
                                else
                                {//Default is isolation
                                    Mode = 1;
                                }

                                // The save runs after AdvanceLevel. It gets the level manager's
                                // current level at that point, the restart count, the updated
                                // score and the mode index.
                                GameEngine.m_SoundSystem.PlayNextLevelOrRestartSound();

                                GameEngine.m_SaveSystem.SaveHighScores(GameEngine, GameEngine.m_SessionID, m_LevelManager.m_CurrentLevel, m_TimesRepeated, m_WallManager.m_Score, Mode, GameEngine.m_MASTERINDEXNUMBER);
                            }
                        }
                        // Every press handled during the tally ends this call, so that press never
                        // also pauses the game.
                        return;
                    }
                    else
                    {
                        // The level is finished and the player is still alive, so the first press
                        // starts the tally instead of going straight to the next level.
                        if ((m_WallManager.m_DrawingLevelEnd == true) && (m_WallManager.m_Dead == false))//The player has made it to the end of the level
                        {
                            GameEngine.m_SoundSystem.PlayLongWin();
                            m_WallManager.m_DrawingLevelEnd = false;//Don't show the level end
                            DisplayFinnalBonusesMode = true;//Start the process of cycling through the areas of the board showing score, bonuses, time limit, etc this round.
                            // Zeroed so the tally rows are revealed from frame 0.
                            bonusDrawcounter = 0;
                            return;
                        }
                        else if (m_WallManager.m_Dead == true)
                        {//The player clicked space at end of game, so restart the level
                            // Dead, with or without the level-end flag: the press restarts the
                            // same level. It counts a restart and clears the walls used, and no
                            // tally is shown.
                            GameEngine.m_SoundSystem.PlayNextLevelOrRestartSound();
                            LevelStartedCounter = 0;
                            m_TimesRepeated++;
                            m_WallManager.m_Dead = false;
                            m_LevelManager.ResetLevel(m_WallManager);
                            m_WallsUsed = 0;
                            bonusDrawcounter = 0;
                            return;
                        }
                    }
                }
            }

            // Play input runs only while unpaused, alive and not tallying. The else branch below
            // runs only when paused. So when the game is unpaused but dead or tallying, only the
            // Start and Space handling above acts.
            if ((m_Paused == false) && (m_WallManager.m_Dead == false) && (DisplayFinnalBonusesMode == false))
            {//We are not paused and walls are not dead and we have not finished stat cycle and displaying it

                Vector2 LeftStick = m_localGamepadState.ThumbSticks.Left;
                Vector2 RightStick = m_localGamepadState.ThumbSticks.Right;
                // Stick Y is positive when pushed up while screen Y grows downward, so Y is
                // negated.
                LeftStick.Y = LeftStick.Y * -1;
                RightStick.Y = RightStick.Y * -1;


                // Full deflection moves the cursor 8 pixels per call. ProcHelper runs once per
                // connected pad, so every pad moves the same cursor.
                m_XboxCursorPosition.X = m_XboxCursorPosition.X + (LeftStick.X * 8);
                m_XboxCursorPosition.Y = m_XboxCursorPosition.Y + (LeftStick.Y * 8);


                // Same margins as DrawBorder: 7% on each side plus 7.5% of the height added to the
                // top and bottom. At 1280x720 that gives 89 and 104 pixels, so the unadjusted
                // clamps are x 89 to 1191 and y 104 to 616.
                int m_WidthBuffer = (int)(GameEngine.m_ScreenWidth * 0.07);
                int m_HeightBuffer = (int)(GameEngine.m_ScreenHeight * 0.07);

                float m_HeightAllocatedForStats = 0.075f;
                m_HeightBuffer = m_HeightBuffer + (int)(GameEngine.m_ScreenHeight * m_HeightAllocatedForStats);

                //Generate the clamps for the movement of the cursor
                int LeftClamp = m_WidthBuffer;
                int TopClamp = m_HeightBuffer;
                int RightClamp = GameEngine.m_ScreenWidth - m_WidthBuffer;
                int BottomClamp = GameEngine.m_ScreenHeight - m_HeightBuffer;

                // The clamps pull in by different amounts per axis, depending on which way the
                // wall grows. If m_BarCursorWidth were 10 at 1280x720, horizontal mode gives x 95
                // to 1183 and y 126 to 594, and vertical mode gives x 111 to 1169 and y 110 to
                // 608.
                if (ExtendHorizontal)
                {
                    LeftClamp = LeftClamp + (m_BarCursorWidth / 2 + 1);
                    TopClamp = TopClamp + ((m_BarCursorWidth * 2) + 2);
                    RightClamp = RightClamp - ((m_BarCursorWidth / 2 + 3));
                    BottomClamp = BottomClamp - ((m_BarCursorWidth * 2) + 2);
                }
                else
                {
                    LeftClamp = LeftClamp + ((m_BarCursorWidth * 2) + 2);
                    TopClamp = TopClamp + (m_BarCursorWidth / 2 + 1);
                    RightClamp = RightClamp - ((m_BarCursorWidth * 2) + 2);
                    BottomClamp = BottomClamp - ((m_BarCursorWidth / 2 + 3));
                }

                // Each axis is clamped separately after the move, so the cursor never ends a call
                // outside the adjusted bounds.
                if (m_XboxCursorPosition.X < LeftClamp)
                {
                    m_XboxCursorPosition.X = LeftClamp;
                }

                if (m_XboxCursorPosition.Y < TopClamp)
                {
                    m_XboxCursorPosition.Y = TopClamp;
                }

                if (m_XboxCursorPosition.X > RightClamp)
                {
                    m_XboxCursorPosition.X = RightClamp;
                }

                if (m_XboxCursorPosition.Y > BottomClamp)
                {
                    m_XboxCursorPosition.Y = BottomClamp;
                }

                if ((GameEngine.m_KeyboardState.IsKeyDown(Keys.N)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.N) == false))
                {//Display walls
                    m_DrawWalls = !m_DrawWalls;

                }
  
                // Escape, Back or Start pause the game, each on its press edge. Start only gets
                // here when the end-of-level handling above did not consume it.
                if (((GameEngine.m_KeyboardState.IsKeyDown(Keys.Escape)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Escape) == false))
                        || ((GameEngine.m_KeyboardState.IsKeyDown(Keys.Back)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Back) == false))
                        || ((m_localGamepadState.IsButtonDown(Buttons.Start)) && (m_localOld_GamepadState.IsButtonDown(Buttons.Start) == false)))
                {//Pause For Pause Menu
                    GameEngine.m_SoundSystem.PlayPause();
                    m_Paused = true;
                }

                // The big button pauses the game while it is held, with no edge check and no pause
                // sound.
                GamePadButtons PadButtons = m_localGamepadState.Buttons;
                if (PadButtons.BigButton == ButtonState.Pressed)
                {
                    m_Paused = true;
                }

                
                // ContentManager caches loaded assets by name, so these loads return the same
                // textures after the first call.
                Texture2D texHorizontal = GameEngine.Content.Load<Texture2D>("Sprites//WallHorizontal");
                Texture2D texVertical = GameEngine.Content.Load<Texture2D>("Sprites//WallVerticle");
                Texture2D texNone = GameEngine.Content.Load<Texture2D>("Sprites//Blank");

                // A wall is placed at the pad cursor on the press edge of A or of the right
                // trigger (any non-zero value after a zero).
                if (((m_localGamepadState.Triggers.Right != 0) && (m_localOld_GamepadState.Triggers.Right == 0)) || ((m_localGamepadState.IsButtonDown(Buttons.A) == true) && (m_localOld_GamepadState.IsButtonDown(Buttons.A) == false)))
                {//Create a wall with right trigger or A
                    // The position must lie more than 3 pixels inside every screen edge.
                    if ((m_XboxCursorPosition.X > 3) && (m_XboxCursorPosition.X < GameEngine.m_ScreenWidth - 3) &&
                        (m_XboxCursorPosition.Y > 3) && (m_XboxCursorPosition.Y < GameEngine.m_ScreenHeight - 3))
                    {
                        if (ExtendHorizontal == true)
                        {
                            // The horizontal wall starts m_BarCursorWidth / 2 left of the cursor
                            // and is centered on it vertically. It is red and grows Left and
                            // Right. Example: cursor (640, 360), bar width 10, wall size 18 gives
                            // rectangle (635, 351, 15, 18). The last argument is the wall count
                            // plus 5. The sound plays and m_WallsUsed counts only when Add returns
                            // true.
                            if (m_WallManager.Add(new Wall(new Rectangle((int)m_XboxCursorPosition.X - m_BarCursorWidth / 2, (int)m_XboxCursorPosition.Y - m_WallSize / 2, m_BarCursorWidth + m_BarCursorWidth / 2, m_WallSize), Direction.Left, Direction.Right, m_WallSpeed, texHorizontal, texNone,
                                                                 Color.Red, true, true, m_WallManager.m_Walls.Count + 5)) == true)
                            {
                                GameEngine.m_SoundSystem.PlayWallCreated();
                                m_WallsUsed++;
                            }
                        }
                        else
                        {
                            
                            // The vertical wall is the same shape with the axes swapped. It is
                            // blue and grows Up and Down.
                            if (m_WallManager.Add(new Wall(new Rectangle((int)m_XboxCursorPosition.X - m_WallSize / 2, (int)m_XboxCursorPosition.Y - m_BarCursorWidth / 2, m_WallSize, m_BarCursorWidth + m_BarCursorWidth / 2), Direction.Up, Direction.Down, m_WallSpeed, texVertical, texNone,
                                                                 Color.Blue, true, true, m_WallManager.m_Walls.Count + 5)) == true)
                            {
                                GameEngine.m_SoundSystem.PlayWallCreated();
                                m_WallsUsed++;
                            }
                        }


                    }

                }
                // A left click places a wall at the mouse, independent of the pad cursor.
                // ProcessInput clears the mouse edge after the first pad's call, so one click
                // makes at most one wall per frame.
                if (GameEngine.m_MouseState.LeftButton == ButtonState.Pressed && GameEngine.m_oldMouseState.LeftButton == ButtonState.Released)
                {//Mouse click
                    // The mouse position is only tested against the 3-pixel screen edge, not
                    // against the play-area clamps used for the pad cursor.
                    if ((GameEngine.m_MouseState.X > 3) && (GameEngine.m_MouseState.X < GameEngine.m_ScreenWidth - 3) &&
                    (GameEngine.m_MouseState.Y > 3) && (GameEngine.m_MouseState.Y < GameEngine.m_ScreenHeight - 3))
                    {
                        if (ExtendHorizontal == true)
                        {
                            if (m_WallManager.Add(new Wall(new Rectangle(GameEngine.m_MouseState.X - m_BarCursorWidth / 2, GameEngine.m_MouseState.Y - m_WallSize / 2, m_BarCursorWidth + m_BarCursorWidth / 2, m_WallSize), Direction.Left, Direction.Right, m_WallSpeed, texHorizontal, texNone,
                                                                 Color.Red, true, true, m_WallManager.m_Walls.Count + 5)) == true)
                            {
                                GameEngine.m_SoundSystem.PlayWallCreated();
                                m_WallsUsed++;
                            }
                        }
                        else
                        {
                            if (m_WallManager.Add(new Wall(new Rectangle(GameEngine.m_MouseState.X - m_WallSize / 2, GameEngine.m_MouseState.Y - m_BarCursorWidth / 2, m_WallSize, m_BarCursorWidth + m_BarCursorWidth / 2), Direction.Up, Direction.Down, m_WallSpeed, texVertical, texNone,
                                                                 Color.Blue, true, true, m_WallManager.m_Walls.Count + 5)) == true)
                            {
                                GameEngine.m_SoundSystem.PlayWallCreated();
                                m_WallsUsed++;
                            }
                        }


                    }
                }

                //Direct the walls in what direction by checking  the larger thumb stick cursor
   
                float Xmov = Math.Abs(m_localGamepadState.ThumbSticks.Right.X);
                // The right stick's larger axis sets the direction. Equal magnitudes, including a
                // centered stick, leave it unchanged. The click plays only when the direction
                // actually changes. This runs on every call, so holding the stick keeps forcing
                // its direction.
                float ymov = Math.Abs(m_localGamepadState.ThumbSticks.Right.Y);

                if (Xmov > ymov)
                {//Extend horizontally
                    if (ExtendHorizontal == false)
                    {
                        GameEngine.m_SoundSystem.PlaySwitchDirectionClick();
                    }
                    
                    ExtendHorizontal = true;
                }
                else if (Xmov < ymov)
                {//Extend vertically
                    if (ExtendHorizontal == true)
                    {
                        GameEngine.m_SoundSystem.PlaySwitchDirectionClick();
                    }
                    
                    ExtendHorizontal = false;
                }

                // D-pad up or down selects vertical, and left or right selects horizontal, on the
                // press edge. This runs after the stick, so the D-pad wins in the same call. The
                // click plays even if the direction was already set.
                if (((m_localGamepadState.IsButtonDown(Buttons.DPadDown) == true) && (m_localOld_GamepadState.IsButtonDown(Buttons.DPadDown) == false))
                    || ((m_localGamepadState.IsButtonDown(Buttons.DPadUp) == true) && (m_localOld_GamepadState.IsButtonDown(Buttons.DPadUp) == false)))
                {//Set vertical
                    ExtendHorizontal = false;
                    GameEngine.m_SoundSystem.PlaySwitchDirectionClick();
                }
                else if (((m_localGamepadState.IsButtonDown(Buttons.DPadRight) == true) && (m_localOld_GamepadState.IsButtonDown(Buttons.DPadRight) == false))
                            || ((m_localGamepadState.IsButtonDown(Buttons.DPadLeft) == true) && (m_localOld_GamepadState.IsButtonDown(Buttons.DPadLeft) == false)))
                {//Set Horizontal
                    ExtendHorizontal = true;
                    GameEngine.m_SoundSystem.PlaySwitchDirectionClick();
                }

                // Any of these press edges flips the direction. The flip is taken from
                // OldExtendHorizontal, captured before any pad ran this frame. So presses on
                // several pads in one frame flip it once, and the flip overrides the stick and
                // D-pad results above.
                if ((GameEngine.m_MouseState.RightButton == ButtonState.Pressed && GameEngine.m_oldMouseState.RightButton == ButtonState.Released)
                    || ((m_localGamepadState.Buttons.RightShoulder == ButtonState.Pressed) && (m_localOld_GamepadState.Buttons.RightShoulder == ButtonState.Released))
                    || ((m_localGamepadState.Buttons.LeftShoulder == ButtonState.Pressed) && (m_localOld_GamepadState.Buttons.LeftShoulder == ButtonState.Released))
                    || ((m_localGamepadState.IsButtonDown(Buttons.X) == true) && (m_localOld_GamepadState.IsButtonDown(Buttons.X) == false))
                    || ((m_localGamepadState.IsButtonDown(Buttons.Y) == true) && (m_localOld_GamepadState.IsButtonDown(Buttons.Y) == false))
                    || ((m_localGamepadState.IsButtonDown(Buttons.B) == true) && (m_localOld_GamepadState.IsButtonDown(Buttons.B) == false))
                    || ((m_localGamepadState.Triggers.Left != 0) && (m_localOld_GamepadState.Triggers.Left == 0))
                    || (GameEngine.m_MouseState.RightButton == ButtonState.Pressed && GameEngine.m_oldMouseState.RightButton == ButtonState.Released))
                {//Set Horizontal/Vertical
                    GameEngine.m_SoundSystem.PlaySwitchDirectionClick();
                    ExtendHorizontal = !OldExtendHorizontal;
                }
            }
            else if (m_Paused == true)
            {

                // The nested if below has no braces and is the whole body of this key test.
                // Escape, Back, Start or B resume the game, but only when not tallying and not
                // dead.
                if (((GameEngine.m_KeyboardState.IsKeyDown(Keys.Escape)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Escape) == false))
                        || ((GameEngine.m_KeyboardState.IsKeyDown(Keys.Back)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Back) == false))
                        || ((m_localGamepadState.IsButtonDown(Buttons.Start)) && (m_localOld_GamepadState.IsButtonDown(Buttons.Start) == false))
                        || ((m_localGamepadState.IsButtonDown(Buttons.B)) && (m_localOld_GamepadState.IsButtonDown(Buttons.B) == false)))
                    if (DisplayFinnalBonusesMode == false)
                    {
                        if (m_WallManager.m_Dead == false)
                        {
                            // Resuming by key also moves the highlight back to Resume.
                            m_Selection = 0;
                            m_Paused = false;
                            GameEngine.m_SoundSystem.PlayPause();
                        }
                        
                    }

                //Up
                if (((GameEngine.m_KeyboardState.IsKeyDown(Keys.Up)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Up) == false))
                    || ((m_localGamepadState.ThumbSticks.Left.Y > 0) && (m_localOld_GamepadState.ThumbSticks.Left.Y == 0 || m_localOld_GamepadState.ThumbSticks.Left.Y < 0)))
                {
                    // The Up key, or the left stick going from zero or below to above zero, moves
                    // the highlight up. A held stick therefore counts once. At row 0 nothing
                    // changes and no sound plays.
                    int prev = m_Selection;
                    m_Selection--;
                    if (m_Selection < 0)
                    {
                        m_Selection = 0;
                    }
                    if (prev != m_Selection)
                    {
                        GameEngine.m_SoundSystem.PlayMenuCycle();
                    }
                }

                //Down
                if (((GameEngine.m_KeyboardState.IsKeyDown(Keys.Down)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Down) == false))
                    || ((m_localGamepadState.ThumbSticks.Left.Y < 0) && (m_localOld_GamepadState.ThumbSticks.Left.Y == 0 || m_localOld_GamepadState.ThumbSticks.Left.Y > 0)))
                {
                    // Down mirrors Up, with row 2 as the limit.
                    int prev = m_Selection;
                    m_Selection++;
                    if (m_Selection > 2)
                    {
                        m_Selection = 2;
                    }
                    if (prev != m_Selection)
                    {
                        GameEngine.m_SoundSystem.PlayMenuCycle();
                    }
                }

                // Enter or A runs the highlighted row. The checks run in the order 0, 1, 2, so
                // when the restart block resets m_Selection to 0, the resume block has already
                // been passed.
                if (((GameEngine.m_KeyboardState.IsKeyDown(Keys.Enter)) && (GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Enter) == false))
                    || ((m_localGamepadState.IsButtonDown(Buttons.A)) && (m_localOld_GamepadState.IsButtonDown(Buttons.A) == false)))
                {//Game Commands
                    if (m_Selection == 0)
                    {//Resume game
                        m_Paused = false;
                        GameEngine.m_SoundSystem.PlayPause();
                    }
                    // A restart from the menu counts toward m_TimesRepeated and clears the walls
                    // used in the same way as a restart after death.
                    if (m_Selection == 1)
                    {//Restart level
                        GameEngine.m_SoundSystem.PlayMenuEnter();
                        m_TimesRepeated++;
                        m_WallManager.m_Dead = false;
                        m_LevelManager.ResetLevel(m_WallManager);
                        m_WallsUsed = 0;
                        m_Paused = false;
                        m_Selection = 0;
                    }
                    if (m_Selection == 2)
                    {//Go to menu screen
                        // The save happens before SetState swaps in a new MenuState, so it records
                        // this round's level, restarts and score. A tally total that was never
                        // continued past is not included.
                        GameEngine.m_SaveSystem.SaveHighScores(GameEngine, GameEngine.m_SessionID, m_LevelManager.m_CurrentLevel, m_TimesRepeated, m_WallManager.m_Score, (int)m_CurrentGameMode, GameEngine.m_MASTERINDEXNUMBER);
                        m_Selection = 0;
                        GameEngine.m_GameStateManager.SetState(new MenuState(), GameEngine);
                        GameEngine.m_SoundSystem.PlayMenuEnter();
                    }
                }
            }
        }

        //Handles the base inputs for accessing the game time
        public override void ProcessInput(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {

            //Preprocess global input
            bool OldExtendHorizontal = ExtendHorizontal;

            // Each connected pad is processed in turn, so any of the four can play. Keyboard and
            // mouse presses count only in the first of these calls: after each call the previous
            // keyboard and mouse states are set to the current ones, and they are put back after
            // the last.
            KeyboardState OldKeyboard = GameEngine.m_oldKeyboardState;
            MouseState OldMouse = GameEngine.m_oldMouseState;
            // Pads are tried in order one to four. Each connected pad gets its own ProcHelper call
            // with its own pad states, and they all share the cursor, direction and pause flags.
            if (GameEngine.m_One_GamepadState.IsConnected == true)
            {
                ProcHelper(GameEngine, gameTime, Paused, 1, OldExtendHorizontal);
                GameEngine.m_oldKeyboardState = GameEngine.m_KeyboardState;
                GameEngine.m_oldMouseState = GameEngine.m_MouseState;
            }
            if (GameEngine.m_Two_GamepadState.IsConnected == true)
            {
                ProcHelper(GameEngine, gameTime, Paused, 2, OldExtendHorizontal);
                GameEngine.m_oldKeyboardState = GameEngine.m_KeyboardState;
                GameEngine.m_oldMouseState = GameEngine.m_MouseState;
            }
            if (GameEngine.m_Three_GamepadState.IsConnected == true)
            {
                ProcHelper(GameEngine, gameTime, Paused, 3, OldExtendHorizontal);
                GameEngine.m_oldKeyboardState = GameEngine.m_KeyboardState;
                GameEngine.m_oldMouseState = GameEngine.m_MouseState;
            }
            if (GameEngine.m_Four_GamepadState.IsConnected == true)
            {
                ProcHelper(GameEngine, gameTime, Paused, 4, OldExtendHorizontal);
            }
            // Putting back the saved previous states leaves the engine's old keyboard and mouse
            // states as they were when this method began.
            GameEngine.m_oldKeyboardState = OldKeyboard;
            GameEngine.m_oldMouseState = OldMouse;

            // With no pad connected, a single call with pad index 1 still handles keyboard and
            // mouse input.
            if ((GameEngine.m_One_GamepadState.IsConnected == false) && (GameEngine.m_Two_GamepadState.IsConnected == false) && (GameEngine.m_Three_GamepadState.IsConnected == false) && (GameEngine.m_Four_GamepadState.IsConnected == false))
            {
                ProcHelper(GameEngine, gameTime, Paused, 1, OldExtendHorizontal);
            }


        }

        /// <summary>
        /// Draws the PressX image centered horizontally and 15% of the height down, at 0.96 scale
        /// on layer 1.
        /// </summary>
        public override void DrawBuyMe(ref Engine GameEngine)
        {
            //Shift the image down a little first
            int Vert = (int)(GameEngine.m_ScreenHeight * 0.15f);

            GameEngine.m_SpriteBatch.Draw(PressX, new Vector2(GameEngine.m_ScreenWidth / 2 - PressX.Bounds.Width / 2, Vert), PressX.Bounds, Color.White, 0, Vector2.Zero, 0.96f, SpriteEffects.None, 1);
        }
        /// <summary>
        /// Draws "Level N" centered on the screen. While LevelStartedCounter is below 70 it stays
        /// still. After that, two copies move apart, one right and one left, by the square of the
        /// frames past 70. Example: at counter 80 the copies sit 100 pixels either side of center,
        /// and at 100 they sit 900 pixels away. DrawState calls it twice with different shifts and
        /// colors.
        /// </summary>
        public void DrawLevelStart(Engine GameEngine, Vector2 Shift, Color Col, float Layer)
        {//Draws the message "Level x" in the middle of the state at the start of the level
            Vector2 StringLen;
            SpriteFont Font = GameEngine.Content.Load<SpriteFont>("Fonts//LevelFont");

            StringLen = Font.MeasureString("Level " + m_LevelManager.m_CurrentLevel);
            Vector2 PosforLevel = new Vector2((GameEngine.m_ScreenWidth / 2) - StringLen.X / 2, (GameEngine.m_ScreenHeight / 2) - StringLen.Y / 2);

            // The level-start sound plays on the first split frame, guarded by
            // FirstTimeLevelStart.
            if (LevelStartedCounter >= 70)
            {//Shift level
                //Play Sound
                if (FirstTimeLevelStart == false)
                {
                    GameEngine.m_SoundSystem.PlayLevelStart();
                    FirstTimeLevelStart = true;
                }
                Color Colu = Col;

                int FramesPastStart = (LevelStartedCounter - 70);
                // The offset grows with the square of the frames past 70, so the copies speed up
                // as they leave.
                PosforLevel.X = PosforLevel.X + (FramesPastStart * FramesPastStart);
                GameEngine.m_SpriteBatch.DrawString(Font, "Level " + m_LevelManager.m_CurrentLevel, Shift + PosforLevel, Colu, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);

                // The first subtraction returns to center and the second moves the same distance
                // the other way, so the second copy mirrors the first.
                PosforLevel.X = PosforLevel.X - (FramesPastStart * FramesPastStart);

                PosforLevel.X = PosforLevel.X - (FramesPastStart * FramesPastStart);

                GameEngine.m_SpriteBatch.DrawString(Font, "Level " + m_LevelManager.m_CurrentLevel, Shift + PosforLevel, Colu, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
            }
            else
            {
                // Before frame 70 a single copy is drawn at center.
                GameEngine.m_SpriteBatch.DrawString(Font, "Level " + m_LevelManager.m_CurrentLevel, Shift + PosforLevel, Col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
            }
        }
        //Handles drawing the game timem Paused
        public override void DrawState(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {
            //Count the LevelStartedCounter up to draw the title centered level text to the screen at the start of the level
            LevelStartedCounter++;

            //Draw Level Name
            DrawLevelStart(GameEngine, new Vector2(-2, -2), new Color(255, 0, 0), 0.8999f);
            // The banner is drawn twice: red, offset by (-2, -2), on layer 0.8999, and translucent
            // black, unshifted, on 0.9. The counter above goes up once per DrawState, so both
            // passes see the same frame.
            DrawLevelStart(GameEngine, new Vector2(0, 0), new Color(0, 0, 0, 100), 0.9f);

            //Draw the background
            DrawBackGround(GameEngine);


            //Draw the walls and balls
            m_WallManager.Draw(GameEngine.m_SpriteBatch, GameEngine.m_Debug, false, m_CurrentGameMode, GameEngine);
            // The preview outline is drawn in black, hidden while dead or tallying. It sits at the
            // pad cursor when any pad is connected and at the mouse otherwise. It uses the same
            // rectangle formulas as wall creation from that source, so it outlines where that wall
            // would go.
            Color ColorForWallCreateThing = Color.Black;

            if ((m_WallManager.m_Dead == false) && (DisplayFinnalBonusesMode == false))
            {
                //Draw the little wall thing outline
                if ((GameEngine.m_One_GamepadState.IsConnected == true || GameEngine.m_Two_GamepadState.IsConnected == true || GameEngine.m_Three_GamepadState.IsConnected == true || GameEngine.m_Four_GamepadState.IsConnected == true))
                {
                    if (ExtendHorizontal == true)
                    {
                        Rectangle horizontalrect = new Rectangle((int)m_XboxCursorPosition.X - m_BarCursorWidth / 2, (int)m_XboxCursorPosition.Y - m_WallSize / 2, m_BarCursorWidth + (m_BarCursorWidth / 2), m_WallSize);
                        GameEngine.m_SpriteBatch.Draw(GameEngine.Content.Load<Texture2D>("Sprites//WallHorizontal"), horizontalrect, null, ColorForWallCreateThing, 0, new Vector2(0, 0), SpriteEffects.None, 0.979f);
                    }
                    else
                    {
                        Rectangle Verticaalrect = new Rectangle((int)m_XboxCursorPosition.X - m_WallSize / 2, (int)m_XboxCursorPosition.Y - m_BarCursorWidth / 2, m_WallSize, m_BarCursorWidth + (m_BarCursorWidth / 2));
                        GameEngine.m_SpriteBatch.Draw(GameEngine.Content.Load<Texture2D>("Sprites//WallVerticle"), Verticaalrect, null, ColorForWallCreateThing, 0, new Vector2(0, 0), SpriteEffects.None, 0.979f);
                    }
                }
                else
                {
                    if (ExtendHorizontal == true)
                    {
                        Rectangle horizontalrect = new Rectangle(GameEngine.m_MouseState.X - m_BarCursorWidth / 2, GameEngine.m_MouseState.Y - m_WallSize / 2, m_BarCursorWidth + m_BarCursorWidth / 2, m_WallSize);
                        GameEngine.m_SpriteBatch.Draw(GameEngine.Content.Load<Texture2D>("Sprites//WallHorizontal"), horizontalrect, null, ColorForWallCreateThing, 0, new Vector2(0, 0), SpriteEffects.None, 0.979f);
                    }
                    else
                    {
                        Rectangle Verticaalrect = new Rectangle(GameEngine.m_MouseState.X - m_WallSize / 2, GameEngine.m_MouseState.Y - m_BarCursorWidth / 2, m_WallSize, m_BarCursorWidth + m_BarCursorWidth / 2);
                        GameEngine.m_SpriteBatch.Draw(GameEngine.Content.Load<Texture2D>("Sprites//WallVerticle"), Verticaalrect, null, ColorForWallCreateThing, 0, new Vector2(0, 0), SpriteEffects.None, 0.979f);
                    }
                }

            }

            //Draw the border
            DrawBorder(GameEngine);

            //Display various stats to the user on the screen
            //Display last
            DrawStats(GameEngine, new Vector2(0.0f, 0.0f), new Color(0, 0, 0, 180), new Color(0, 0, 0, 180), 1, 0);
            //Display first for shadow
            DrawStats(GameEngine, new Vector2(1.0f, 1.0f), new Color(0, 0, 0, 50), new Color(0, 0, 0, 180), 1, 0);


            //Display second for effect
            DrawStats(GameEngine, new Vector2(1.0f, 1.0f), Color.Yellow, Color.Blue, 0.9988f, 0);

            //Display first for shadow
            DrawStats(GameEngine, new Vector2(2.0f, 2.0f), Color.White, Color.White, 0.9977f, 0);


            //Goal meeting
            Color ggoal = new Color(0, 180, 0);

            // DrawStats is called in groups by DrawWhat: 0 for the HUD, 1 for the level-complete
            // line and 2 for the failure lines. Each group draws dark, colored and white passes at
            // small offsets and different layers to build shadowed text.
            DrawStats(GameEngine, new Vector2(0, 0), new Color(0, 0, 0, 180), new Color(0, 0, 0, 180), 1, 1);
            DrawStats(GameEngine, new Vector2(1.0f, 1.0f), ggoal, ggoal, 0.9988f, 1);
            DrawStats(GameEngine, new Vector2(2.0f, 2.0f), Color.White, Color.White, 0.9977f, 1);

            //Danger Stats

            Color DangerColor = new Color(255, 0, 0);

            // The failure group uses red for its colored pass.
            DrawStats(GameEngine, new Vector2(0, 0), new Color(0, 0, 0, 180), new Color(0, 0, 0, 180), 1, 2);
            DrawStats(GameEngine, new Vector2(1.0f, 1.0f), DangerColor, DangerColor, 0.9988f, 2);
            DrawStats(GameEngine, new Vector2(2.0f, 2.0f), Color.White, Color.White, 0.9977f, 2);

            // This advances on every draw, even outside the tally. ProcHelper zeroes it when the
            // tally starts, so the row timings count from there.
            bonusDrawcounter++;
            //Not hilighed bonuses
            Color ColorforNonHilightedBonuses = new Color(0, 0, 0, 100);
            // The first two DrawBonuses passes have DrawNumbers false and draw labels only. The
            // last two draw the full lines and, with DrawContin 1, the continue prompt. Every pass
            // returns at once unless the tally is showing. Each pass recomputes Total from zero.
            DrawBonuses(GameEngine, new Vector2(2.0f, 2.0f), ColorforNonHilightedBonuses, ColorforNonHilightedBonuses, ColorforNonHilightedBonuses, 0.95f, false, 0);
            DrawBonuses(GameEngine, new Vector2(0.0f, 0.0f), Color.Yellow, Color.Green, Color.Red, 0.9499f, false, 0);

            //Highlighed bonuses
            DrawBonuses(GameEngine, new Vector2(0.0f, 0.0f), Color.Blue, Color.Blue, Color.Blue, 0.9388f, true, 1);
            DrawBonuses(GameEngine, new Vector2(2.0f, 2.0f), ColorforNonHilightedBonuses, ColorforNonHilightedBonuses, ColorforNonHilightedBonuses, 0.9498f, true, 1);

            // While paused, a translucent box with the three menu rows is drawn over the board,
            // and the border is drawn again.
            if (m_Paused == true)
            {//Draws the paused overlay

                Texture2D tex = GameEngine.Content.Load<Texture2D>("Sprites//Blank");
                DrawBorder(GameEngine);
                int m_WidthBuffer = (int)(GameEngine.m_ScreenWidth * 0.07);
                int m_HeightBuffer = (int)(GameEngine.m_ScreenHeight * 0.07);
                int x, y;

                //Scale the box
                x = GameEngine.m_ScreenWidth;
                // The box spans the full width and 66% of the height between the two 7% margins,
                // centered vertically. At 1280x720 it is (720 - 100) * 0.66 = 409 pixels tall,
                // starting at y 156.
                y = (int)((GameEngine.m_ScreenHeight - (m_HeightBuffer * 2)) * 0.66f);

                int drawAtx, drawAty;

                drawAtx = 0;
                drawAty = GameEngine.m_ScreenHeight / 2 - y / 2;

                //Position of text
                int Textx = m_WidthBuffer + (int)((GameEngine.m_ScreenWidth - (m_WidthBuffer * 2)) * 0.06f);
                // Text starts 6% of the inner width right of the width margin and 6% of the inner
                // height below the box top. The rows are 60 pixels apart. At 1280x720 that is x
                // 155, y 193.
                int Texty = drawAty + (int)((GameEngine.m_ScreenHeight - (m_HeightBuffer * 2)) * 0.06f);

                GameEngine.m_SpriteBatch.Draw(tex, new Rectangle(drawAtx, drawAty, x, y), tex.Bounds, new Color(0, 0, 0, 200), 0, new Vector2(0, 0), SpriteEffects.None, 0.97f);

                //Draw text line
                Color ColorForTextLine = new Color(55, 55, 55, 150);
                //Draw Text shadow
                Color ShadowForText = Color.Black;
                // Each row is drawn three times: a black shadow one pixel up and left, a grey main
                // pass, and a yellow pass shifted two pixels left.
                Color HilightColor = Color.Yellow;
                SpriteFont Font = GameEngine.Content.Load<SpriteFont>("Fonts//PauseFont");
                GameEngine.m_SpriteBatch.DrawString(Font, "Resume Game", new Vector2(Textx - 1, Texty - 1), ShadowForText, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.98f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Restart Level", new Vector2(Textx - 1, Texty + 60 - 1), ShadowForText, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.98f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Exit Game", new Vector2(Textx - 1, Texty + 120 - 1), ShadowForText, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.98f);

                //Draw main test
                GameEngine.m_SpriteBatch.DrawString(Font, "Resume Game", new Vector2(Textx, Texty), ColorForTextLine, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.99f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Restart Level", new Vector2(Textx, Texty + 60), ColorForTextLine, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.99f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Exit Game", new Vector2(Textx, Texty + 120), ColorForTextLine, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.99f);

                //Draw Hilight
                GameEngine.m_SpriteBatch.DrawString(Font, "Resume Game", new Vector2(Textx - 2, Texty - 2), HilightColor, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.99f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Restart Level", new Vector2(Textx - 2, Texty + 60), HilightColor, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.99f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Exit Game", new Vector2(Textx - 2, Texty - 2 + 120), HilightColor, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.99f);

                //Draw Hilight for selection thing
                if (m_Selection == 0)
                {
                    // The selected row gets a faint red 450 by 60 box and an extra black shadow on
                    // layer 1.
                    GameEngine.m_SpriteBatch.Draw(tex, new Rectangle(Textx, Texty, 450, 60), new Rectangle(Textx, Texty, 450, 60), new Color(200, 0, 0, 25), 0, new Vector2(0, 0), SpriteEffects.None, 0.9999f);

                    //Draw Text shadow
                    GameEngine.m_SpriteBatch.DrawString(Font, "Resume Game", new Vector2(Textx - 1, Texty - 1), ShadowForText, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1f);
                }
                if (m_Selection == 1)
                {
                    GameEngine.m_SpriteBatch.Draw(tex, new Rectangle(Textx, Texty + 60, 450, 60), new Rectangle(Textx, Texty + 60, 450, 60), new Color(200, 0, 0, 25), 0, new Vector2(0, 0), SpriteEffects.None, 0.9999f);

                    //Draw Text shadow
                    GameEngine.m_SpriteBatch.DrawString(Font, "Restart Level", new Vector2(Textx - 1, Texty + 60 - 1), ShadowForText, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1f);
                }
                if (m_Selection == 2)
                {
                    GameEngine.m_SpriteBatch.Draw(tex, new Rectangle(Textx, Texty + 120, 450, 60), new Rectangle(Textx, Texty + 120, 450, 60), new Color(200, 0, 0, 25), 0, new Vector2(0, 0), SpriteEffects.None, 0.9999f);

                    //Draw Text shadow
                    GameEngine.m_SpriteBatch.DrawString(Font, "Exit Game", new Vector2(Textx - 1, Texty + 120 - 1), ShadowForText, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1f);
                }
            }
        }

        /// <summary>
        /// Tiles a fixed 15 by 15 grid of the tile texture from the top-left corner on layer 0, so
        /// the area covered depends on the tile size, not on the screen. Then a splash image is
        /// drawn centered with alpha 120 on layer 0.05.
        /// </summary>
        void DrawBackGround(Engine GameEngine)
        {
            Texture2D Tile = GameEngine.Content.Load<Texture2D>("Sprites//Tile (1)");

            //Draw the backdrop
            int a, b;

            for (a = 0; a < 15; a++)
            {
                for (b = 0; b < 15; b++)
                {
                    GameEngine.m_SpriteBatch.Draw(Tile, new Rectangle(a * Tile.Width, b * Tile.Height, Tile.Width, Tile.Height), new Rectangle(0, 0, Tile.Width, Tile.Height), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.0f);
                }
            }

            //Draw the faded splash in the middle of the screen
            Texture2D BackSplash = GameEngine.Content.Load<Texture2D>("Sprites//BackSplash");
            Vector2 SplashPos = new Vector2(GameEngine.m_ScreenWidth / 2 - BackSplash.Width / 2, GameEngine.m_ScreenHeight / 2 - BackSplash.Height / 2);
            GameEngine.m_SpriteBatch.Draw(BackSplash, SplashPos, BackSplash.Bounds, new Color(255, 255, 255, 120), 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.05f);
        }

        /// <summary>
        /// Frames the play area with eight black pieces, each 20 pixels thick, on layer 0.95. The
        /// top and bottom strips span the inner width and the side strips span the inner height.
        /// The corners sit outside the inner rectangle, which at 1280x720 runs x 89 to 1191 and y
        /// 104 to 616.
        /// </summary>
        void DrawBorder(Engine GameEngine)
        {
            //Amount of invisiable buffer is on each side
            //i concluded that each side is 82.2 pixels from each border. Either top, side, or bottom 82.2 / 1366 = 0.06
            int m_WidthBuffer = (int)(GameEngine.m_ScreenWidth * 0.07);
            int m_HeightBuffer = (int)(GameEngine.m_ScreenHeight * 0.07);

            //Allocated size size of borders
            int BorderThickness = 20;

            float m_HeightAllocatedForStats = 0.075f;
            // The 7.5% HUD band is added to the top margin. The bottom edge is the screen height
            // minus the same margin, so the band is reserved below the play area as well.
            m_HeightBuffer = m_HeightBuffer + (int)(GameEngine.m_ScreenHeight * m_HeightAllocatedForStats);

            //Load textures
            Texture2D BorderTop = GameEngine.Content.Load<Texture2D>("Sprites//BorderTop");
            Texture2D BorderTopLeft = GameEngine.Content.Load<Texture2D>("Sprites//BorderTopLeft");
            Texture2D BorderTopRight = GameEngine.Content.Load<Texture2D>("Sprites//BorderTopRight");

            Texture2D BorderLeft = GameEngine.Content.Load<Texture2D>("Sprites//BorderLeft");
            Texture2D BorderRight = GameEngine.Content.Load<Texture2D>("Sprites//BorderRight");

            Texture2D BorderBottom = GameEngine.Content.Load<Texture2D>("Sprites//BorderBottom");
            Texture2D BorderBottomLeft = GameEngine.Content.Load<Texture2D>("Sprites//BorderBottomLeft");
            Texture2D BorderBottomRight = GameEngine.Content.Load<Texture2D>("Sprites//BorderBottomRight");

            Color BorderColor = Color.Black;

            //Top Peices
            GameEngine.m_SpriteBatch.Draw(BorderTop, new Rectangle(m_WidthBuffer, m_HeightBuffer - BorderThickness, GameEngine.m_ScreenWidth - m_WidthBuffer * 2, BorderThickness), BorderTop.Bounds, BorderColor, 0, new Vector2(0, 0), SpriteEffects.None, 0.95f);
            GameEngine.m_SpriteBatch.Draw(BorderTopLeft, new Rectangle(m_WidthBuffer - BorderThickness, m_HeightBuffer - BorderThickness, BorderThickness, BorderThickness), BorderTopLeft.Bounds, BorderColor, 0, new Vector2(0, 0), SpriteEffects.None, 0.95f);
            GameEngine.m_SpriteBatch.Draw(BorderTopRight, new Rectangle(GameEngine.m_ScreenWidth - m_WidthBuffer, m_HeightBuffer - BorderThickness, BorderThickness, BorderThickness), BorderTopRight.Bounds, BorderColor, 0, new Vector2(0, 0), SpriteEffects.None, 0.95f);

            //Side Pieces
            GameEngine.m_SpriteBatch.Draw(BorderLeft, new Rectangle(m_WidthBuffer - BorderThickness, m_HeightBuffer, BorderThickness, GameEngine.m_ScreenHeight - m_HeightBuffer * 2), BorderLeft.Bounds, BorderColor, 0, new Vector2(0, 0), SpriteEffects.None, 0.95f);
            GameEngine.m_SpriteBatch.Draw(BorderRight, new Rectangle(GameEngine.m_ScreenWidth - m_WidthBuffer, m_HeightBuffer, BorderThickness, GameEngine.m_ScreenHeight - m_HeightBuffer * 2), BorderRight.Bounds, BorderColor, 0, new Vector2(0, 0), SpriteEffects.None, 0.95f);

            //Bottom Pieces
            GameEngine.m_SpriteBatch.Draw(BorderBottom, new Rectangle(m_WidthBuffer, GameEngine.m_ScreenHeight - m_HeightBuffer, GameEngine.m_ScreenWidth - m_WidthBuffer * 2, BorderThickness), BorderBottom.Bounds, BorderColor, 0, new Vector2(0, 0), SpriteEffects.None, 0.95f);
            GameEngine.m_SpriteBatch.Draw(BorderBottomLeft, new Rectangle(m_WidthBuffer - BorderThickness, GameEngine.m_ScreenHeight - m_HeightBuffer, BorderThickness, BorderThickness), BorderBottomLeft.Bounds, BorderColor, 0, new Vector2(0, 0), SpriteEffects.None, 0.95f);
            GameEngine.m_SpriteBatch.Draw(BorderBottomRight, new Rectangle(GameEngine.m_ScreenWidth - m_WidthBuffer, GameEngine.m_ScreenHeight - m_HeightBuffer, BorderThickness, BorderThickness), BorderBottomRight.Bounds, BorderColor, 0, new Vector2(0, 0), SpriteEffects.None, 0.95f);
        }

        /// <summary>
        /// Draws the end-of-level tally only while DisplayFinnalBonusesMode is true. It measures
        /// every line to size a translucent box centered on the screen. It then reveals rows as
        /// bonusDrawcounter passes each threshold, clicking the first time each row appears. It
        /// sums the revealed bonuses minus the wall penalty into Total and stores that in
        /// BonusesthisRound. DrawNumbers picks labels only or full text, and DrawContin 1 allows
        /// the continue prompt.
        /// </summary>
        public void DrawBonuses(Engine GameEngine, Vector2 Shift, Color TotalsCol, Color BonusCol, Color PenCol, float Layer, bool DrawNumbers, int DrawContin)
        {
            if (DisplayFinnalBonusesMode == true)
            {//Draw Bonies
                //The string on the right side of the screen
                float Fraction = 0.35f;
                float Right = 1 - Fraction;

                float width = (GameEngine.m_ScreenWidth * Right) / 2;
                float WidthBuffer = GameEngine.m_ScreenWidth * Fraction;

                Fraction = 0.8f;
                Right = 1 - Fraction;
                float HeightBuffer = GameEngine.m_ScreenHeight * Right;

                Fraction = 0.6f;
                float HeightAllocated = GameEngine.m_ScreenHeight * Fraction;
                Rectangle StringDrawR = new Rectangle((int)width, (int)HeightBuffer, (int)WidthBuffer, (int)HeightAllocated);

                float pad = 0.05f;
                SpriteFont Font = GameEngine.Content.Load<SpriteFont>("Fonts//StatContinue");

                // yHoz is the running y of the next row. xHoz is a 2-pixel gap added to every row
                // step.
                float yHoz = 0;
                float xHoz = 2;


                int Total = 0;
                int Limit = 20;
                // The cast applies to m_FilledPercent before the multiply, so 82.7% gives 82 * 3 =
                // 246. This value is only used to measure the centering string.
                int Percent = (int)m_WallManager.m_FilledPercent * 3;

                // Sizes of the tally lines; the loop below takes the widest width and the summed
                // height to size the box.
                List<Vector2> AllYForBox = new List<Vector2>();

                AllYForBox.Add(Font.MeasureString("Score: " + m_WallManager.m_Score));

                int Bonus = m_LevelManager.m_CurrentLevel * 15;
                AllYForBox.Add(Font.MeasureString("Level Bonus: " + Bonus));

                Bonus = m_LevelManager.m_CurrentLevel * 15;
                AllYForBox.Add(Font.MeasureString("Life Bonus: " + Bonus));

                Bonus = m_WallManager.m_BallsIsolated * 40;
                AllYForBox.Add(Font.MeasureString("Isolation Bonus: " + Bonus));

                Bonus = (int)m_WallManager.m_FilledPercent * 3;
                AllYForBox.Add(Font.MeasureString("Percent Filled Bonus: " + Bonus));

                //-10 for player using walls
                int WallPenalty = m_WallsUsed * 10;
                AllYForBox.Add(Font.MeasureString("Walls Used Penalty: " + WallPenalty));

                //Add in the final part
                AllYForBox.Add(Font.MeasureString("Final Score: " + m_WallManager.m_Score));

                //Step 1:  Find the maxx and the sum of y
                float maxX = 0;
                float SumY = 0;

                // The same 50 pixels also separate the continue prompt from the final score row.
                int Padpx = 50;//How many pixels to pad below the final bonus

                for (int i = 0; i < AllYForBox.Count; i++)
                {
                    if (AllYForBox[i].X > maxX)
                    {
                        maxX = AllYForBox[i].X;
                    }

                    SumY = SumY + AllYForBox[i].Y;
                }

                float ExtraSpaceAroundEdgesx = maxX * 0.1f;


                SumY = SumY + AllYForBox[0].Y;
                SumY = SumY + (xHoz * 6) + Padpx + ExtraSpaceAroundEdgesx + ((ExtraSpaceAroundEdgesx) / 2);


                StringDrawR.Width = (int)(maxX + ExtraSpaceAroundEdgesx);
                StringDrawR.Height = (int)(SumY);


                // The box is centered on the screen using integer division of its size.
                width = GameEngine.m_ScreenWidth / 2 - (StringDrawR.Width / 2);
                HeightBuffer = GameEngine.m_ScreenHeight / 2 - (StringDrawR.Height / 2);
                StringDrawR.X = (int)width;
                StringDrawR.Y = (int)HeightBuffer;

                //Overlay for stats
                GameEngine.m_SpriteBatch.Draw(GameEngine.Content.Load<Texture2D>("Sprites//Blank"), new Rectangle(StringDrawR.X, StringDrawR.Y, StringDrawR.Width, StringDrawR.Height), new Rectangle(StringDrawR.X, StringDrawR.Y, StringDrawR.Width, StringDrawR.Height), new Color(0, 0, 0, 90), 0, new Vector2(0, 0), SpriteEffects.None, 0.92f);

                //Take the center x and substract the amount of bytes needed for percent filed bonus cause that's the longest string to center it
                StringDrawR.X = StringDrawR.X + (StringDrawR.Width - (int)Font.MeasureString("Percent Filled Bonus: " + Percent).X) / 2;



                // The Score row shows from frame 0, at the box top plus 5% of the box height. Each
                // later row adds the height of "Score: 123456789" plus 2 pixels, so the rows are
                // evenly spaced whatever their text.
                if (bonusDrawcounter >= 0)
                {
                    // The flag is set even when the click is silenced by a skip, so the click
                    // never plays late.
                    if (StatDisplay1 == false)
                    {
                        if (SkippedStats == false)
                        {
                            GameEngine.m_SoundSystem.PlayStatClick();
                        }
                        
                        StatDisplay1 = true;

                    }

                    float XforHoriz = StringDrawR.X;

                    if (DrawNumbers == true)
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Score: " + m_WallManager.m_Score, Shift + new Vector2(XforHoriz, yHoz = yHoz + (StringDrawR.Y + StringDrawR.Height * pad)), TotalsCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                    else
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Score: ", Shift + new Vector2(XforHoriz, yHoz = yHoz + (StringDrawR.Y + StringDrawR.Height * pad)), TotalsCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }

                }

                // Level bonus, after frame 20: 15 points per level, so level 4 gives 60.
                if (bonusDrawcounter > Limit)
                {
                    if (StatDisplay2 == false)
                    {
                        if (SkippedStats == false)
                        {
                            GameEngine.m_SoundSystem.PlayStatClick();
                        }
                        
                        StatDisplay2 = true;

                    }

                    Bonus = m_LevelManager.m_CurrentLevel * 15;

                    Total = Total + Bonus;
                    float XforHoriz = StringDrawR.X;
                    if (DrawNumbers == true)
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Level Bonus: " + Bonus, Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), BonusCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                    else
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Level Bonus: ", Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), BonusCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                }

                if (bonusDrawcounter > Limit * 2)
                {
                    if (StatDisplay3 == false)
                    {
                        if (SkippedStats == false)
                        {
                            GameEngine.m_SoundSystem.PlayStatClick();
                        }
                        
                        StatDisplay3 = true;

                    }

                    // Life bonus, after frame 40: 50 points per life the wall manager still
                    // reports.
                    Bonus = m_WallManager.m_LivesLeft * 50;
                    Total = Total + Bonus;

                    float XforHoriz = StringDrawR.X;

                    if (DrawNumbers == true)
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Life Bonus: " + Bonus, Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), BonusCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                    else
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Life Bonus: ", Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), BonusCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                }

                if (bonusDrawcounter > Limit * 3)
                {
                    if (StatDisplay4 == false)
                    {
                        if (SkippedStats == false)
                        {
                            GameEngine.m_SoundSystem.PlayStatClick();
                        }
                        
                        StatDisplay4 = true;

                    }

                    // Isolation bonus, after frame 60: 40 points per isolated ball.
                    Bonus = m_WallManager.m_BallsIsolated * 40;
                    Total = Total + Bonus;

                    float XforHoriz = StringDrawR.X;
                    if (DrawNumbers == true)
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Isolation Bonus: " + Bonus, Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), BonusCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                    else
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Isolation Bonus: ", Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), BonusCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                }

                if (bonusDrawcounter > Limit * 4)
                {
                    if (StatDisplay5 == false)
                    {
                        if (SkippedStats == false)
                        {
                            GameEngine.m_SoundSystem.PlayStatClick();
                        }
                        
                        StatDisplay5 = true;

                    }

                    // Fill bonus, after frame 80: the fill percent truncated to an int, times 3.
                    Bonus = (int)m_WallManager.m_FilledPercent * 3;
                    Total = Total + Bonus;
                    float XforHoriz = StringDrawR.X;
                    if (DrawNumbers == true)
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Percent Filled Bonus: " + Bonus, Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), BonusCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                    else
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Percent Filled Bonus: ", Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), BonusCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                }

                if (bonusDrawcounter > Limit * 5)
                {
                    if (StatDisplay6 == false)
                    {
                        if (SkippedStats == false)
                        {
                            GameEngine.m_SoundSystem.PlayStatClick();
                        }
                       
                        StatDisplay6 = true;

                    }

                    //-10 for player using walls
                    int WINC = m_WallsUsed * 10;
                    // Penalty, after frame 100: 10 points per wall used is subtracted from Total,
                    // but it is drawn as a positive number in PenCol.
                    Total = Total - WINC;
                    float XforHoriz = StringDrawR.X;
                    if (DrawNumbers == true)
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Walls Used Penalty: " + WINC, Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), PenCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                    else
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Walls Used Penalty: ", Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz)), PenCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                }




                // Final score, after frame 125, shows the current score plus Total. The score
                // itself only changes when the player continues.
                if (bonusDrawcounter > (Limit * 5) + 25)
                {
                    if (StatDisplay7 == false)
                    {
                        if (SkippedStats == false)
                        {
                            GameEngine.m_SoundSystem.PlayStatClick();
                        }

                        StatDisplay7 = true;

                    }
                    int ExtraSpace = 0;

                    float XforHoriz = StringDrawR.X;

                    if (DrawNumbers == true)
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Final Score: " + (m_WallManager.m_Score + Total), Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz + ExtraSpace)), TotalsCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                    else
                    {
                        GameEngine.m_SpriteBatch.DrawString(Font, "Final Score: ", Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz + ExtraSpace)), TotalsCol, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    }
                }

                // Continue prompt, after frame 150, only in calls with DrawContin 1. Shift moves
                // one pixel up and left before the translucent copy and again before the red copy,
                // which goes on a layer 0.001 lower. The text names Start when any pad is
                // connected and Space otherwise.
                if (bonusDrawcounter > (Limit * 5) + 50 && DrawContin == 1)
                {

                    float XforHoriz = StringDrawR.X;

                    Shift.X = Shift.X - 1;
                    Shift.Y = Shift.Y - 1;

                    if (DrawNumbers == true)
                    {
                        // The finishing sound plays once per tally.
                        if (FinishedWithStatsLastFram == false)
                        {
                            GameEngine.m_SoundSystem.PlayStatFinish();
                            FinishedWithStatsLastFram = true;
                        }

                        if ((GameEngine.m_One_GamepadState.IsConnected == true || GameEngine.m_Two_GamepadState.IsConnected == true || GameEngine.m_Three_GamepadState.IsConnected == true || GameEngine.m_Four_GamepadState.IsConnected == true))
                        {
                            //Continue with start on xbox 360
                            GameEngine.m_SpriteBatch.DrawString(Font, "Press Start to Continue", Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz + Padpx)), new Color(0, 0, 0, 100), 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);

                            Shift.X = Shift.X - 1;
                            Shift.Y = Shift.Y - 1;

                            GameEngine.m_SpriteBatch.DrawString(Font, "Press Start to Continue", Shift + new Vector2(XforHoriz, yHoz), new Color(200, 0, 0, 255), 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.001f);
                        }
                        else
                        {
                            //Continue with space on windows with keyboard etc
                            GameEngine.m_SpriteBatch.DrawString(Font, "Press Space to Continue", Shift + new Vector2(XforHoriz, yHoz = yHoz + (Font.MeasureString("Score: 123456789").Y + xHoz +  Padpx)), new Color(0, 0, 0, 100), 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);

                            Shift.X = Shift.X - 1;
                            Shift.Y = Shift.Y - 1;

                            GameEngine.m_SpriteBatch.DrawString(Font, "Press Space to Continue", Shift + new Vector2(XforHoriz, yHoz), new Color(200, 0, 0, 255), 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.001f);
                        }
                    }
                }

                // This is stored on every call, so after DrawState's four calls it holds the last
                // call's Total. It covers only rows already revealed, which after frame 100 means
                // every bonus and the penalty.
                BonusesthisRound = Total;
            }
        }

        /// <summary>
        /// DrawWhat 0 draws the two-line HUD: first level, lives, restarts and score, then the
        /// mode-specific fill, goal, walls used and isolated balls. DrawWhat 1 and 2 draw the end
        /// messages, chosen by the wall manager's dead and level-end flags. Labels are drawn in col
        /// on Layer. The full label-plus-value strings are drawn in Secondary on Layer - 0.1 from
        /// the same running x, so the two overlap.
        /// </summary>
        public void DrawStats(Engine GameEngine, Vector2 Shift, Color col, Color Secondary, float Layer, int DrawWhat)
        {//Draws stats on the top left
            if (DrawWhat == 0)
            {//Stats when playing

                float m_HeightAllocatedForStats = 0.085f;

                //Amount of invisiable buffer is on each side
                //i concluded that each side is 82.2 pixels from each border. Either top, side, or bottom 82.2 / 1366 = 0.06
                int m_WidthBuffer = (int)(GameEngine.m_ScreenWidth * 0.07);
                int m_HeightBuffer = (int)(GameEngine.m_ScreenHeight * 0.07);

                // This HUD uses 7% plus 8.5% of the height as its margin; at 720 high that is 50 +
                // 61 = 111.
                m_HeightBuffer = m_HeightBuffer + (int)(GameEngine.m_ScreenHeight * m_HeightAllocatedForStats);

                SpriteFont Font = GameEngine.Content.Load<SpriteFont>("Fonts//StatPlay");


                float pad = 0.05f;

                // DrawPlaytop begins 25 pixels below the bottom margin line and holds the second
                // HUD line. DrawPlaybottom ends 25 pixels above the top margin line and holds the
                // first. At 720 high, with 30-pixel text, the lines sit near y 56 and y 637.
                Rectangle DrawPlaytop = new Rectangle(0, GameEngine.m_ScreenHeight - m_HeightBuffer + 25, GameEngine.m_ScreenWidth - m_WidthBuffer * 2, (int)(m_HeightBuffer * 0.6f));

                Rectangle DrawPlaybottom = new Rectangle(0, m_HeightBuffer - 25 - (int)Font.MeasureString("Score: " + m_WallManager.m_Score).Y, GameEngine.m_ScreenWidth - m_WidthBuffer * 2, 25 + (int)Font.MeasureString("Score: " + m_WallManager.m_Score).Y);

                float xHoz = 0;

                //Distance from right border
                int Padx = 60;

                //Goal shown in area fill mode
                int DominationGoal = 80;
                // Domination's goal is fixed at 80; Isolation's goal is the current number of
                // balls.
                int IsolationGoal = m_WallManager.m_Balls.Count;
                // The first line is centered by summing each full string's width plus 60 pixels
                // between items. Both passes below then step x by the same widths.
                float SUMWidth = DrawPlaytop.X + Font.MeasureString("Level: " + m_LevelManager.m_CurrentLevel).X
                                + Padx + Font.MeasureString("Lives: " + m_WallManager.m_LivesLeft).X
                                + Padx + Font.MeasureString("Score: " + m_WallManager.m_Score).X
                                + Padx + Font.MeasureString("Restarts: " + m_TimesRepeated).X;

                // The starting x is half the screen minus half the row width. Each next item
                // starts after the previous full string's width plus Padx.
                xHoz = (GameEngine.m_ScreenWidth / 2) - (SUMWidth / 2);

                //Shadow does not do the padding
                GameEngine.m_SpriteBatch.DrawString(Font, "Level: ", Shift + new Vector2(xHoz = xHoz + DrawPlaytop.X, DrawPlaybottom.Y), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                GameEngine.m_SpriteBatch.DrawString(Font, "Lives: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Level: " + m_LevelManager.m_CurrentLevel).X + Padx), DrawPlaybottom.Y), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                GameEngine.m_SpriteBatch.DrawString(Font, "Restarts: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Lives: " + m_WallManager.m_LivesLeft).X + Padx), DrawPlaybottom.Y), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                GameEngine.m_SpriteBatch.DrawString(Font, "Score: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Restarts: " + m_TimesRepeated).X + Padx), DrawPlaybottom.Y), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);

                // x is reset so the full-string pass lines up with the labels.
                xHoz = (GameEngine.m_ScreenWidth / 2) - (SUMWidth / 2);

                //Shadow does not do the padding
                GameEngine.m_SpriteBatch.DrawString(Font, "Level: " + m_LevelManager.m_CurrentLevel, Shift + new Vector2(xHoz = xHoz + DrawPlaytop.X, DrawPlaybottom.Y), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Lives: " + m_WallManager.m_LivesLeft, Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Level: " + m_LevelManager.m_CurrentLevel).X + Padx), DrawPlaybottom.Y), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Restarts: " + m_TimesRepeated, Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Lives: " + m_WallManager.m_LivesLeft).X + Padx), DrawPlaybottom.Y), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                GameEngine.m_SpriteBatch.DrawString(Font, "Score: " + m_WallManager.m_Score, Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Restarts: " + m_TimesRepeated).X + Padx), DrawPlaybottom.Y), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);

                //Display Second line
                Padx = 25;
                // The second line uses 25-pixel gaps, and its centering width is measured with the
                // Domination goal for both modes. The fill percent is formatted with two decimals.
                SUMWidth = DrawPlaytop.X + Font.MeasureString("Percent Filled: " + String.Format("{0:0.00}", m_WallManager.m_FilledPercent) + "%").X
                                + Padx + Font.MeasureString("Goal: " + DominationGoal).X
                                + Padx + Font.MeasureString("Walls Used: " + m_WallsUsed).X
                                + Padx + Font.MeasureString("Balls Isolated: " + m_WallManager.m_BallsIsolated).X;

                xHoz = (GameEngine.m_ScreenWidth / 2) - (SUMWidth / 2);

                // Domination lists fill percent first; every other mode lists isolated balls
                // first.
                if (m_CurrentGameMode == GameMode.Domination)
                {
                    GameEngine.m_SpriteBatch.DrawString(Font, "Percent Filled: ", Shift + new Vector2(xHoz = xHoz + DrawPlaytop.X, DrawPlaytop.Y + DrawPlaytop.Height * pad), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Goal: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Percent Filled: " + String.Format("{0:0.00}", m_WallManager.m_FilledPercent) + "%").X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Walls Used: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Goal: " + DominationGoal).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Balls Isolated: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Walls Used: " + m_WallsUsed).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);


                    xHoz = (GameEngine.m_ScreenWidth / 2) - (SUMWidth / 2);

                    GameEngine.m_SpriteBatch.DrawString(Font, "Percent Filled: " + String.Format("{0:0.00}", m_WallManager.m_FilledPercent) + "%", Shift + new Vector2(xHoz = xHoz + DrawPlaytop.X, DrawPlaytop.Y + DrawPlaytop.Height * pad), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Goal: " + DominationGoal, Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Percent Filled: " + String.Format("{0:0.00}", m_WallManager.m_FilledPercent) + "%").X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Walls Used: " + m_WallsUsed, Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Goal: " + DominationGoal).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Balls Isolated: " + m_WallManager.m_BallsIsolated, Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Walls Used: " + m_WallsUsed).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                }
                else
                {
                    GameEngine.m_SpriteBatch.DrawString(Font, "Balls Isolated: ", Shift + new Vector2(xHoz = xHoz + DrawPlaytop.X, DrawPlaytop.Y + DrawPlaytop.Height * pad), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Goal: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Balls Isolated: " + m_WallManager.m_BallsIsolated).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Walls Used: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Goal: " + IsolationGoal).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Percent Filled: ", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Walls Used: " + m_WallsUsed).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);


                    xHoz = (GameEngine.m_ScreenWidth / 2) - (SUMWidth / 2);

                    GameEngine.m_SpriteBatch.DrawString(Font, "Balls Isolated: " + m_WallManager.m_BallsIsolated, Shift + new Vector2(xHoz = xHoz + DrawPlaytop.X, DrawPlaytop.Y + DrawPlaytop.Height * pad), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Goal: " + IsolationGoal, Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Balls Isolated: " + m_WallManager.m_BallsIsolated).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Walls Used: " + m_WallsUsed, Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Goal: " + IsolationGoal).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                    GameEngine.m_SpriteBatch.DrawString(Font, "Percent Filled: " + String.Format("{0:0.00}", m_WallManager.m_FilledPercent) + "%", Shift + new Vector2(xHoz = xHoz + (Font.MeasureString("Walls Used: " + m_WallsUsed).X + Padx), DrawPlaytop.Y + DrawPlaytop.Height * pad), Secondary, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer - 0.1f);
                }

            }



            //End of the level
            if (m_WallManager.m_DrawingLevelEnd == true && m_WallManager.m_Dead == true)
            {//Draw red description at bottom
                // Dead after reaching the level end: the failure line is drawn only in the
                // DrawWhat 2 calls, centered and placed just above the 14.5% bottom margin.
                if (DrawWhat == 2)
                {
                    float m_HeightAllocatedForStats = 0.075f;
                    int m_WidthBuffer = (int)(GameEngine.m_ScreenWidth * 0.07);
                    int m_HeightBuffer = (int)(GameEngine.m_ScreenHeight * 0.07);
                    m_HeightBuffer = m_HeightBuffer + (int)(GameEngine.m_ScreenHeight * m_HeightAllocatedForStats);
                    string StringToDraw = "";


                    if ((GameEngine.m_One_GamepadState.IsConnected == true || GameEngine.m_Two_GamepadState.IsConnected == true || GameEngine.m_Three_GamepadState.IsConnected == true || GameEngine.m_Four_GamepadState.IsConnected == true))
                    {
                        StringToDraw =
                            "Fail!! All Lives Lost After Level Finished! Press Start to Restart...";
                    }
                    else
                    {
                        StringToDraw =
                            "Fail!! All Lives Lost After Level Finished! Press Space to Restart...";
                    }



                    SpriteFont Font = GameEngine.Content.Load<SpriteFont>("Fonts//StatLongWin");

                    float Padx = 0;
                    float ScreenWidthUsable = GameEngine.m_ScreenWidth - m_WidthBuffer * 2;

                    // x is the width margin plus half the inner width minus half the text width,
                    // which is screen center minus half the text.
                    float xx = m_WidthBuffer + ScreenWidthUsable / 2 - Font.MeasureString(StringToDraw).X / 2;

                    GameEngine.m_SpriteBatch.DrawString(Font, StringToDraw, Shift + new Vector2(xx, GameEngine.m_ScreenHeight - (m_HeightBuffer + Font.MeasureString(StringToDraw).Y + Padx)), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                }
            }
            else if (m_WallManager.m_DrawingLevelEnd == true && DrawWhat == 1)
            {//Draw Green description at bottom
                // Level end while alive: the green line is drawn in the DrawWhat 1 calls and
                // hidden once the tally starts.
                float m_HeightAllocatedForStats = 0.075f;
                SpriteFont Font = GameEngine.Content.Load<SpriteFont>("Fonts//StatWin");
                //Amount of invisiable buffer is on each side
                //i concluded that each side is 82.2 pixels from each border. Either top, side, or bottom 82.2 / 1366 = 0.06
                int m_WidthBuffer = (int)(GameEngine.m_ScreenWidth * 0.07);
                int m_HeightBuffer = (int)(GameEngine.m_ScreenHeight * 0.07);
                m_HeightBuffer = m_HeightBuffer + (int)(GameEngine.m_ScreenHeight * m_HeightAllocatedForStats);
                string StringToDraw = "";


                if ((GameEngine.m_One_GamepadState.IsConnected == true || GameEngine.m_Two_GamepadState.IsConnected == true || GameEngine.m_Three_GamepadState.IsConnected == true|| GameEngine.m_Four_GamepadState.IsConnected == true))
                {
                    StringToDraw =
                        "Level Complete! Press Start to Continue...";
                }
                else
                {
                    StringToDraw =
                        "Level Complete! Press Space to Continue...";
                }


               

                float Padx = 0;
                float ScreenWidthUsable = GameEngine.m_ScreenWidth - m_WidthBuffer * 2;

                float xx = m_WidthBuffer + ScreenWidthUsable / 2 - Font.MeasureString(StringToDraw).X / 2;

                if (DisplayFinnalBonusesMode == false)
                {
                    //Draw the string normally
                    GameEngine.m_SpriteBatch.DrawString(Font, StringToDraw, Shift + new Vector2(xx, GameEngine.m_ScreenHeight - (m_HeightBuffer + Font.MeasureString(StringToDraw).Y + Padx)), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                }
            }
            else
            {
                // Dead without the level-end flag: the out-of-lives line is drawn in the DrawWhat
                // 2 calls, placed the same way as the other end messages.
                if (m_WallManager.m_Dead == true && DrawWhat == 2)
                {//Draw green description at bottom
                    float m_HeightAllocatedForStats = 0.075f;
                    SpriteFont Font = GameEngine.Content.Load<SpriteFont>("Fonts//StatWin");
                    //Amount of invisiable buffer is on each side
                    //i concluded that each side is 82.2 pixels from each border. Either top, side, or bottom 82.2 / 1366 = 0.06
                    int m_WidthBuffer = (int)(GameEngine.m_ScreenWidth * 0.07);
                    int m_HeightBuffer = (int)(GameEngine.m_ScreenHeight * 0.07);
                    m_HeightBuffer = m_HeightBuffer + (int)(GameEngine.m_ScreenHeight * m_HeightAllocatedForStats);
                    string StringToDraw = "";



                    if ((GameEngine.m_One_GamepadState.IsConnected == true || GameEngine.m_Two_GamepadState.IsConnected == true || GameEngine.m_Three_GamepadState.IsConnected == true || GameEngine.m_Four_GamepadState.IsConnected == true))
                    {
                        StringToDraw =
                            "Out of Lives! Press Start To Restart...";
                    }
                    else
                    {
                        StringToDraw =
                            "Out of Lives! Press Space To Restart...";
                    }



                    float Padx = 0;
                    float ScreenWidthUsable = GameEngine.m_ScreenWidth - m_WidthBuffer * 2;

                    float xx = m_WidthBuffer + ScreenWidthUsable / 2 - Font.MeasureString(StringToDraw).X / 2;

                    //Draw the string normally
                    GameEngine.m_SpriteBatch.DrawString(Font, StringToDraw, Shift + new Vector2(xx, GameEngine.m_ScreenHeight - (m_HeightBuffer + Font.MeasureString(StringToDraw).Y + Padx)), col, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, Layer);
                }
            }
        }

        //Called every frame by the engine
        public override void UpdateState(ref Engine GameEngine, GameTime gameTime)
        {

            // Walls and balls freeze while paused. The tally and death screens are not checked
            // here, so the wall manager keeps updating during them.
            if (m_Paused == false)
            {
                m_WallManager.Update(m_CurrentGameMode, GameEngine, true);
            }

        }


        //Called when state is no longer on top
        public override void ExitState(ref Engine GameEngine)
        {
            
        }
    }
}
