/*
 * Runs the game's main menu: a tiled backdrop and logo over 50 balls bouncing inside border walls,
 * plus a four-entry list. StartState sets the music, builds the wall manager, its four walls and
 * the balls, and resets the selection; UpdateState moves the balls; ProcessInput moves m_Selection
 * and, on confirm, hands the engine a new state; DrawState renders it all. The FirstRun flag
 * splits both ProcessInput and DrawState into two modes: the menu itself, and a "Press Start"
 * prompt that waits for a pad to claim the session. In trial mode entry 2 cannot be selected and
 * entry 3 opens the purchase screen instead of exiting.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Balls
{
    /// <summary>
    /// Menu screen plugged into the engine's state manager through the GameState overrides;
    /// StartState must run before UpdateState or DrawState, since it creates m_WallManager and
    /// loads PressB and PressX.
    /// </summary>
    class MenuState : GameState
    {
        /// <summary>
        /// Replaced by a fresh Random in StartState, so this first instance is never used for the
        /// ball layout.
        /// </summary>
        Random m_Rand = new Random();
        /// <summary>
        /// Holds the four border walls and the bouncing balls; created in StartState, advanced in
        /// UpdateState and drawn in DrawState.
        /// </summary>
        WallManager m_WallManager;
        /// <summary>
        /// Index of the highlighted entry: 0 Domination, 1 Isolation, 2 High Scores, 3 Exit (or buy
        /// in trial mode). Every change is clamped to 0..ItemCount.
        /// </summary>
        int m_Selection;

        /// <summary>
        /// Count consecutive ProcessInput calls with up (or down) held on pad one or the keyboard;
        /// each drops back to 0 the first call the direction is released.
        /// </summary>
        int UpHoldDownCounter;
        int DownHoldDownCounter;
        /// <summary>
        /// Auto-repeat flags, raised once a hold counter passes AutoMovingEnterThresh and cleared
        /// together with that counter on release.
        /// </summary>
        bool MovingAutoDown;
        bool MovingAutoUp;
        /// <summary>
        /// While auto-repeat is on, AutoMoveCounter must exceed 5 and then resets to 0, so the
        /// selection moves once every 6 calls.
        /// </summary>
        const int AutoMovingMaxCount = 5;
        /// <summary>
        /// A hold counter must exceed 20, so auto-repeat starts on the 21st consecutive held call.
        /// </summary>
        const int AutoMovingEnterThresh = 20;
        /// <summary>
        /// One counter shared by both directions' auto-repeat.
        /// </summary>
        int AutoMoveCounter;
        /// <summary>
        /// Highest valid selection index, not the number of entries: 3 allows indices 0 to 3.
        /// </summary>
        int ItemCount;
        /// <summary>
        /// Loaded in StartState and drawn only by DrawBuyMe.
        /// </summary>
        Texture2D PressX;


        /// <summary>
        /// When true, the screen shows only the Press Start prompt and waits for a pad to claim the
        /// session; when false, the menu is live. It is public so code outside this class can set
        /// it.
        /// </summary>
        public bool FirstRun=false;


        /// <summary>
        /// Button hint drawn at the bottom right while the menu is live.
        /// </summary>
        Texture2D PressB;

        public MenuState()
        {
            FirstRun = false;
        }

        /// <summary>
        /// Rebuilds every piece of the screen each time the state starts, so returning to the menu
        /// gives a new ball layout and a selection back on the first entry.
        /// </summary>
        public override void StartState(ref Engine GameEngine)
        {
            PressB = GameEngine.Content.Load<Texture2D>("PressB");

            // The sound system is rebuilt only when it is cycling songs or playing a different
            // song, so entering the menu while its song already plays leaves the music running.
            Song song = GameEngine.Content.Load<Song>("Sounds/ballsNwalls04");
            if (GameEngine.m_SoundSystem.m_CycleRandom == true || GameEngine.m_SoundSystem.m_CurrentSong != song)
            {
                GameEngine.m_SoundSystem = new CSoundSystem(GameEngine.Content, false);
                GameEngine.m_SoundSystem.SetSong(song);
            }

            // Clearing the hold counters and auto-repeat flags stops a direction held on a
            // previous screen from starting auto-repeat here.
            m_Selection = 0;
            DownHoldDownCounter = 0;
            UpHoldDownCounter = 0;
            MovingAutoDown = false;
            MovingAutoUp = false;
            AutoMoveCounter = 0;
            ItemCount = 3;
            PressX = GameEngine.Content.Load<Texture2D>("Sprites//PressX");
            m_Rand = new Random();

            // The wall manager takes its fonts as a list; only one font is given.
            List<SpriteFont> txFont = new List<SpriteFont>();
            txFont.Add(GameEngine.Content.Load<SpriteFont>("Fonts//Font"));

            // Margins of 7% per side. At 1280x720, Border is 89 and TopBM is 50, so the area
            // passed to the wall manager is (1280-178)*(720-100) = 1102*620 = 683240; the same
            // margins bound where balls spawn.
            int Border = (int)(GameEngine.m_ScreenWidth * 0.07);
            int TopBM = (int)(GameEngine.m_ScreenHeight * 0.07);
            m_WallManager = new WallManager(GameEngine, GameEngine.Content.Load<Texture2D>("Sprites//Blank"), GameEngine.Content.Load<Texture2D>("Sprites//Blank"),
            txFont, new Color(255,255,255), 5, (GameEngine.m_ScreenWidth - Border * 2) * (GameEngine.m_ScreenHeight - TopBM * 2),
            GameEngine.Content.Load<Texture2D>("Sprites//Blank"), GameEngine.m_ScreenWidth, GameEngine.m_ScreenHeight);
            // Empties the manager before the four walls and fifty balls below are added.
            m_WallManager.Clear();

            Texture2D WallTexture = GameEngine.Content.Load<Texture2D>("Sprites//Blank");

            // The walls are 0.1% of the screen size. Below 1000 pixels wide or high, the cast
            // truncates this to 0, and the 200-pixel overhang below still keeps each wall solid.
            int xBorderThickness = (int)(GameEngine.m_ScreenWidth * 0.001f);
            int yBorderThickness = (int)(GameEngine.m_ScreenHeight * 0.001f);
            // Every wall reaches 200 pixels past its screen edge, and spans 200 past each end. A
            // ball that moves slightly outside the screen still overlaps a wall instead of
            // escaping.
            int RoomTOLERANCEMAx = 200;

            // Black, the colour handed to all four walls.
            Color dwall = new Color(0, 0, 0);
            // This is the bottom wall. It runs from one thickness inside the screen down to 200
            // below it.
            m_WallManager.Add(new Wall(new Rectangle(-RoomTOLERANCEMAx, GameEngine.m_ScreenHeight - yBorderThickness, GameEngine.m_ScreenWidth + RoomTOLERANCEMAx * 2, yBorderThickness + RoomTOLERANCEMAx), Direction.NULL, Direction.NULL, 0, WallTexture, WallTexture, dwall, false, false, 0));
            // Top wall, from 200 above the screen down to one thickness below the top edge; at 720
            // high that is y -200 to 0 across x -200 to 1480.
            m_WallManager.Add(new Wall(new Rectangle(-RoomTOLERANCEMAx, -RoomTOLERANCEMAx, GameEngine.m_ScreenWidth + RoomTOLERANCEMAx * 2, yBorderThickness + RoomTOLERANCEMAx), Direction.NULL, Direction.NULL, 0, WallTexture, WallTexture, dwall, false, false, 0));
            // This is the right wall, running from one thickness inside the screen to 200 right
            // of it.
            m_WallManager.Add(new Wall(new Rectangle(GameEngine.m_ScreenWidth - xBorderThickness, -RoomTOLERANCEMAx, xBorderThickness + RoomTOLERANCEMAx, GameEngine.m_ScreenHeight + RoomTOLERANCEMAx * 2), Direction.NULL, Direction.NULL, 0, WallTexture, WallTexture, dwall, false, false, 0));
            // Left wall, from 200 left of the screen to one thickness inside it; at 1280 wide the
            // thickness is 1, so x runs from -200 to 1.
            m_WallManager.Add(new Wall(new Rectangle(-RoomTOLERANCEMAx, -RoomTOLERANCEMAx, xBorderThickness + RoomTOLERANCEMAx, GameEngine.m_ScreenHeight + RoomTOLERANCEMAx * 2), Direction.NULL, Direction.NULL, 0, WallTexture, WallTexture, dwall, false, false, 0));


            // A further 50-pixel inset on top of the 7% margin keeps every spawn point well away
            // from the walls.
            int m_BallCount = 50;
            int TOLERANCEMAx = 50;
            Color Shade = new Color(255, 255, 255, 255);
            for (int p = 0; p < m_BallCount; p++)
            {
                // Each axis speed is the sum of two values in [0,1) plus 1, so it lies in [1,3)
                // and clusters around 2; the sign of each axis is then chosen by a coin flip.
                float Xspeed = (float)m_Rand.NextDouble() + (float)m_Rand.NextDouble() + 1;
                float Yspeed = (float)m_Rand.NextDouble() + (float)m_Rand.NextDouble() + 1;
                int randOp = m_Rand.Next(2);
                if (randOp == 1)
                    Xspeed = -Xspeed;
                randOp = m_Rand.Next(2);
                if (randOp == 1)
                    Yspeed = -Yspeed;


                // At 1280x720 the x position is Next(1280-178-100) + 139, so 139 to 1140, and y is
                // Next(720-100-100) + 100, so 100 to 619. The second vector has equal components
                // of 1, 2 or 3; the source rectangle is 21 by 21.
                m_WallManager.Add(new Ball(new Vector2(m_Rand.Next(GameEngine.m_ScreenWidth - Border * 2 - TOLERANCEMAx * 2) + Border + TOLERANCEMAx,
                m_Rand.Next(GameEngine.m_ScreenHeight - TopBM * 2 - TOLERANCEMAx * 2) + TopBM + TOLERANCEMAx),
                new Vector2(m_Rand.Next(3) + 1), new Vector2(Xspeed, Yspeed), new Rectangle(0, 0, 21, 21), GameEngine.Content.Load<Texture2D>("Sprites//Ball"), Shade, 59639));

            }
       }

        /// <summary>
        /// Each call compares the current keyboard and pad states with the previous ones the engine
        /// keeps, so presses act on the first frame only. While FirstRun is false it handles
        /// navigation, confirm and back; while true it only waits for a pad to claim the session.
        /// </summary>
        public override void ProcessInput(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {
            if (FirstRun == false)
            {

                // Only pad one and the keyboard feed the hold counters, so auto-repeat comes from
                // those alone; the single steps further down accept all four pads.
                if (GameEngine.m_One_GamepadState.ThumbSticks.Left.Y < 0||GameEngine.m_KeyboardState.IsKeyDown(Keys.Down))
                {
                    DownHoldDownCounter++;
                }
                else
                {
                    MovingAutoDown = false;
                    DownHoldDownCounter = 0;
                }

                if (GameEngine.m_One_GamepadState.ThumbSticks.Left.Y > 0|| GameEngine.m_KeyboardState.IsKeyDown(Keys.Up))
                {
                    UpHoldDownCounter++;
                }
                else
                {
                    MovingAutoUp = false;
                    UpHoldDownCounter = 0;
                }

                // Example: holding up for 21 calls raises MovingAutoUp; from then on the selection
                // moves up every 6th call until up is released.
                if (UpHoldDownCounter > AutoMovingEnterThresh)
                    MovingAutoUp = true;
                if (DownHoldDownCounter > AutoMovingEnterThresh)
                    MovingAutoDown = true;

                if (MovingAutoUp == true)
                {
                    AutoMoveCounter++;
                    if (AutoMoveCounter > AutoMovingMaxCount)
                    {
                        int Old = m_Selection;
                        m_Selection--;
                        // In trial mode, index 2 is jumped over: moving up from 3 lands on 1.
                        // Coming from 3, the result is never below 1.
                        if (Guide.IsTrialMode == true && m_Selection == 2)
                            m_Selection--;

                        // Holding up on the first entry stays at 0 and, since Old equals the new
                        // value, plays no sound.
                        if (m_Selection < 0)
                            m_Selection = 0;
                        AutoMoveCounter = 0;

                        if (Old != m_Selection)
                            GameEngine.m_SoundSystem.PlayMenuCycle();
                    }
                }

                if (MovingAutoDown == true)
                {
                    AutoMoveCounter++;
                    if (AutoMoveCounter > AutoMovingMaxCount)
                    {
                        int Old = m_Selection;
                        m_Selection++;
                        // Trial-mode skip downward: from 1 the selection lands on 3, which is also
                        // ItemCount, so the clamp keeps it there.
                        if (Guide.IsTrialMode == true && m_Selection == 2)
                            m_Selection++;

                        if (m_Selection > ItemCount)
                            m_Selection = ItemCount;
                        AutoMoveCounter = 0;

                        if (Old != m_Selection)
                            GameEngine.m_SoundSystem.PlayMenuCycle();
                    }
                }


                // A single step fires when Up is newly pressed, or when a pad's stick goes
                // positive after being zero or negative, so flicking straight from down to up
                // counts as a new press. The first press of a hold moves once here; repeats start
                // only after the 20-call threshold.
                if ((GameEngine.m_KeyboardState.IsKeyDown(Keys.Up) && !GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Up)) ||
                    (GameEngine.m_One_GamepadState.ThumbSticks.Left.Y > 0 && (GameEngine.m_One_oldGamepadState.ThumbSticks.Left.Y == 0 || GameEngine.m_One_oldGamepadState.ThumbSticks.Left.Y < 0))
                    || (GameEngine.m_Two_GamepadState.ThumbSticks.Left.Y > 0 && (GameEngine.m_Two_oldGamepadState.ThumbSticks.Left.Y == 0 || GameEngine.m_Two_oldGamepadState.ThumbSticks.Left.Y < 0))
                    || (GameEngine.m_Three_GamepadState.ThumbSticks.Left.Y > 0 && (GameEngine.m_Three_oldGamepadState.ThumbSticks.Left.Y == 0 || GameEngine.m_Three_oldGamepadState.ThumbSticks.Left.Y < 0))
                    || (GameEngine.m_Four_GamepadState.ThumbSticks.Left.Y > 0 && (GameEngine.m_Four_oldGamepadState.ThumbSticks.Left.Y == 0 || GameEngine.m_Four_oldGamepadState.ThumbSticks.Left.Y < 0)))
                {
                    int Old = m_Selection;
                    m_Selection--;
                    if (Guide.IsTrialMode == true && m_Selection == 2)
                        m_Selection--;

                    if (m_Selection < 0)
                        m_Selection = 0;

                    if (Old != m_Selection)
                        GameEngine.m_SoundSystem.PlayMenuCycle();
                }

                // Mirror of the upward step: Down newly pressed, or a stick newly negative on any
                // of the four pads.
                if ((GameEngine.m_KeyboardState.IsKeyDown(Keys.Down) && !GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Down)) ||
                (GameEngine.m_One_GamepadState.ThumbSticks.Left.Y < 0 && (GameEngine.m_One_oldGamepadState.ThumbSticks.Left.Y == 0 || GameEngine.m_One_oldGamepadState.ThumbSticks.Left.Y > 0))
                || (GameEngine.m_Two_GamepadState.ThumbSticks.Left.Y < 0 && (GameEngine.m_Two_oldGamepadState.ThumbSticks.Left.Y == 0 || GameEngine.m_Two_oldGamepadState.ThumbSticks.Left.Y > 0))
                || (GameEngine.m_Three_GamepadState.ThumbSticks.Left.Y < 0 && (GameEngine.m_Three_oldGamepadState.ThumbSticks.Left.Y == 0 || GameEngine.m_Three_oldGamepadState.ThumbSticks.Left.Y > 0))
                || (GameEngine.m_Four_GamepadState.ThumbSticks.Left.Y < 0 && (GameEngine.m_Four_oldGamepadState.ThumbSticks.Left.Y == 0 || GameEngine.m_Four_oldGamepadState.ThumbSticks.Left.Y > 0))
                )
                {
                    int Old = m_Selection;
                    m_Selection++;
                    if (Guide.IsTrialMode == true && m_Selection == 2)
                        m_Selection++;

                    if (m_Selection > ItemCount)
                        m_Selection = ItemCount;

                    if (Old != m_Selection)
                        GameEngine.m_SoundSystem.PlayMenuCycle();
                }


                // Enter or A, newly pressed on the keyboard or any pad, confirms the entry. The
                // confirm sound plays before the entry is checked, even where the entry does
                // nothing.
                if ((GameEngine.m_KeyboardState.IsKeyDown(Keys.Enter) && !GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Enter)) ||
                    (GameEngine.m_One_GamepadState.IsButtonDown(Buttons.A) && !GameEngine.m_One_oldGamepadState.IsButtonDown(Buttons.A))
                    || (GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.A) && !GameEngine.m_Two_oldGamepadState.IsButtonDown(Buttons.A))
                    || (GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.A) && !GameEngine.m_Three_oldGamepadState.IsButtonDown(Buttons.A))
                    || (GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.A) && !GameEngine.m_Four_oldGamepadState.IsButtonDown(Buttons.A)))
                {
                    GameEngine.m_SoundSystem.PlayMenuEnter();
                    if (m_Selection == 0)
                    {
                        // The new session number is one past the last one saved, e.g. a last saved
                        // ID of 7 gives 8, before the Domination help screen starts.
                        GameEngine.m_SessionID = GameEngine.m_SaveSystem.GetLastSesionID();
                        GameEngine.m_SessionID++;
                        DisplayHelpForDom GS = new DisplayHelpForDom();
                        GameEngine.m_GameStateManager.SetState(GS, GameEngine);
                    }
                    else if (m_Selection == 1)
                    {
                        // Same session numbering as Domination, then the Isolation help screen.
                        GameEngine.m_SessionID = GameEngine.m_SaveSystem.GetLastSesionID();
                        GameEngine.m_SessionID++;
                        DisplayHelpForIso GS = new DisplayHelpForIso();
                        GameEngine.m_GameStateManager.SetState(GS, GameEngine);
                    }
                    else if (m_Selection == 2)
                    {
                        // High Scores opens only in the full game; navigation never lands on index
                        // 2 in trial mode, and this check adds a second guard.
                        if (Guide.IsTrialMode == false)
                        {
                            HighScores GS = new HighScores();
                            GameEngine.m_GameStateManager.SetState(GS, GameEngine);
                        }
                    }
                    else if (m_Selection == 3)
                    {
                        if (Guide.IsTrialMode == true)
                        {
                            // In trial mode the last entry opens the purchase screen with
                            // m_ExitOnLeave set, instead of closing the game.
                            BuyMe BS = new BuyMe();
                            BS.m_ExitOnLeave = true;
                            GameEngine.m_GameStateManager.SetState(BS, GameEngine);
                        }
                        else
                        {
                        GameEngine.Exit();
                        }
                    }
                }


                // B or Back on any pad, or Back or Escape on the keyboard, returns to the title
                // screen, on the press only, so a key still held from another screen does not.
                if ((GameEngine.m_One_GamepadState.IsButtonDown(Buttons.B) && !GameEngine.m_One_oldGamepadState.IsButtonDown(Buttons.B)) ||
                    (GameEngine.m_One_GamepadState.IsButtonDown(Buttons.Back) && !GameEngine.m_One_oldGamepadState.IsButtonDown(Buttons.Back))
                || (GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.B) && !GameEngine.m_Two_oldGamepadState.IsButtonDown(Buttons.B))
                || (GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.Back) && !GameEngine.m_Two_oldGamepadState.IsButtonDown(Buttons.Back))
                || (GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.B) && !GameEngine.m_Three_oldGamepadState.IsButtonDown(Buttons.B))
                || (GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.Back) && !GameEngine.m_Three_oldGamepadState.IsButtonDown(Buttons.Back))
                || (GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.B) && !GameEngine.m_Four_oldGamepadState.IsButtonDown(Buttons.B))
                || (GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.Back) && !GameEngine.m_Four_oldGamepadState.IsButtonDown(Buttons.Back))
                || (GameEngine.m_KeyboardState.IsKeyDown(Keys.Back) && !GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Back))
                || (GameEngine.m_KeyboardState.IsKeyDown(Keys.Escape) && !GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Escape)))
                {
                    // Switching to the Press Start prompt; the return ends this call so no other
                    // input is processed this frame.
                    FirstRun = true;
                    return;
                }
            }
            else if (FirstRun == true)
            {
                // Start newly pressed on a pad makes it the master pad, records its number, leaves
                // the prompt and calls GetDevice for it. The four checks run in order, so if
                // several pads press Start in the same frame each calls GetDevice and the
                // highest-numbered pad is left as master.
                if (GameEngine.m_One_GamepadState.IsButtonDown(Buttons.Start) && !GameEngine.m_One_oldGamepadState.IsButtonDown(Buttons.Start))
                {
                    GameEngine.m_MASTERINDEX = PlayerIndex.One;
                    GameEngine.m_MASTERINDEXNUMBER = 1;
                    FirstRun = false;
                    GameEngine.m_SaveSystem.GetDevice(GameEngine.m_MASTERINDEX);
                }
                if (GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.Start) && !GameEngine.m_Two_oldGamepadState.IsButtonDown(Buttons.Start))
                {
                    GameEngine.m_MASTERINDEX = PlayerIndex.Two;
                    GameEngine.m_MASTERINDEXNUMBER = 2;
                    FirstRun = false;
                    GameEngine.m_SaveSystem.GetDevice(GameEngine.m_MASTERINDEX);
                }
                if (GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.Start) && !GameEngine.m_Three_oldGamepadState.IsButtonDown(Buttons.Start))
                {
                    GameEngine.m_MASTERINDEX = PlayerIndex.Three;
                    GameEngine.m_MASTERINDEXNUMBER = 3;
                    FirstRun = false;
                    GameEngine.m_SaveSystem.GetDevice(GameEngine.m_MASTERINDEX);
                }
                if (GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.Start) && !GameEngine.m_Four_oldGamepadState.IsButtonDown(Buttons.Start))
                {
                    GameEngine.m_MASTERINDEX = PlayerIndex.Four;
                    GameEngine.m_MASTERINDEXNUMBER = 4;
                    FirstRun = false;
                    GameEngine.m_SaveSystem.GetDevice(GameEngine.m_MASTERINDEX);
                }

                // Space is read as held, not as a new press, and always picks pad one; once
                // FirstRun is false the next call goes to the menu branch, so a held Space does
                // not repeat this.
                if (GameEngine.m_KeyboardState.IsKeyDown(Keys.Space))
                {
                    GameEngine.m_MASTERINDEX = PlayerIndex.One;
                    GameEngine.m_MASTERINDEXNUMBER = 1;
                    FirstRun = false;
                    GameEngine.m_SaveSystem.GetDevice(GameEngine.m_MASTERINDEX);
                } 
            }
        }

        /// <summary>
        /// Draws the X hint at the bottom left: 4% of the width from the left and 9.4% of the
        /// height above the bottom. At 1280x720 that is x 51 and y 720 - 67 - the texture height,
        /// drawn at 96% scale.
        /// </summary>
        public override void DrawBuyMe(ref Engine GameEngine)
        {
            int Xoffset = (int)(GameEngine.m_ScreenWidth * 0.04f);
            int Yoffset = (int)(GameEngine.m_ScreenHeight * 0.094f);
            GameEngine.m_SpriteBatch.Draw(PressX, new Vector2(Xoffset, GameEngine.m_ScreenHeight - Yoffset - PressX.Bounds.Height), PressX.Bounds, Color.White, 0, Vector2.Zero, 0.96f, SpriteEffects.None, 1);
        }
        /// <summary>
        /// Draws the backdrop, logo, balls and either the menu or the prompt. Layer depths go 0.8
        /// for the logo shadow, 0.9 for outlines, 0.92 for coloured text, 0.93 for the selection
        /// marker and 1 for the logo and hints; whether depth changes draw order depends on how the
        /// engine began the sprite batch.
        /// </summary>
        public override void DrawState(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {
            // Content.Load caches by asset name, so loading here every frame returns the same
            // texture. The 15 by 15 grid starts half a tile above and left of the origin.
            Texture2D TileT = GameEngine.Content.Load<Texture2D>("Sprites//Tile (1)");
            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 15; j++)
                {
                    GameEngine.m_SpriteBatch.Draw(TileT, new Rectangle(-TileT.Width / 2 + i * TileT.Width, -TileT.Height / 2 + j * TileT.Height,
                        TileT.Width, TileT.Height), new Rectangle(0, 0, TileT.Width, TileT.Height), Color.White);
                }
            }
            Texture2D LOGOT = GameEngine.Content.Load<Texture2D>("Sprites//BIGGER");
            Texture2D LOGOTShadow = GameEngine.Content.Load<Texture2D>("Sprites//BIGGERSHADOW");
            // The logo and its shadow share one position, centred by the shadow's width, at 10% of
            // the height less 15 pixels; at 720 high that is y 57.
            Vector2 LOGOV = new Vector2(GameEngine.m_ScreenWidth/2 - LOGOTShadow.Width / 2, GameEngine.m_ScreenHeight * 0.10f);
            LOGOV.Y = LOGOV.Y - 15;
            GameEngine.m_SpriteBatch.Draw(LOGOTShadow, LOGOV, LOGOTShadow.Bounds, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.8f);

            // Balls and walls are drawn with the Domination mode value, while UpdateState moves
            // them with Isolation.
            m_WallManager.Draw(GameEngine.m_SpriteBatch, GameEngine.m_Debug, true, GameMode.Domination, GameEngine);

            GameEngine.m_SpriteBatch.Draw(LOGOT, LOGOV, LOGOT.Bounds, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);


            // The menu block starts 25 pixels higher than the logo, then below the shadow's height
            // plus 5% of the screen height; at 720 high that is 32 + shadow height + 36.
            LOGOV.Y = LOGOV.Y - 25;
            int colorx = 200;
            Vector2 MenuPos = new Vector2(GameEngine.m_ScreenWidth / 2, LOGOV.Y + LOGOTShadow.Height + GameEngine.m_ScreenHeight * 0.05f);
            SpriteFont SF = GameEngine.Content.Load<SpriteFont>("Fonts//BiggerTittle");
            SpriteFont SFPOP = GameEngine.Content.Load<SpriteFont>("Fonts//OneBiggerTittle");
            // Translucent light grey, used for the trial-mode High Scores label so it looks
            // disabled.
            Color IfTrialC = new Color(colorx, colorx, colorx, 150);
            string IfTrial = "High Scores <--Buy Full Game to Access";

            Color TextColor = new Color(0, 0, 0);

            // SCALECOMP keeps text at nearly full size; OutlineOffset shifts each black outline
            // pass 1.5 pixels diagonally from the coloured text.
            float SCALECOMP = 1.001f;
            float OutlineOffset = 1.5f;
            Vector2 SCALEOFFSET = new Vector2(-OutlineOffset, -OutlineOffset);
            // The menu is built from repeated passes, each restarting MenuPos at the top row: a
            // black outline offset up-left, the coloured labels, a black star-marked copy of the
            // selected row, the B hint, then a second outline offset down-right, the coloured
            // labels again and the hint again.
            if (FirstRun == false)
            {
                // The outline uses the larger SFPOP font but is centred with SF's width. Each
                // later row is placed by adding the previous label's SF height plus 10 to
                // MenuPos.Y inside the call.
                GameEngine.m_SpriteBatch.DrawString(SFPOP, "Play Domination Mode", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Play Domination Mode").X / 2, MenuPos.Y), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);

                GameEngine.m_SpriteBatch.DrawString(SFPOP, "Play Isolation Mode", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Play Isolation Mode").X / 2, MenuPos.Y += SF.MeasureString("Play Domination Mode").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);

                string Name = "";
                if (Guide.IsTrialMode == true)
                {
                    TextColor = new Color(0, 0, 0);
                    Name = IfTrial;
                }
                else
                {
                    Name = "High Scores";
                }
                // The trial label is centred using the width of "High Scores", so it starts where
                // the short label would and runs on to the right.
                GameEngine.m_SpriteBatch.DrawString(SF, Name, SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("High Scores").X / 2, MenuPos.Y += SF.MeasureString("Play Isolation Mode").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);

                TextColor = new Color(0, 0, 0);
                GameEngine.m_SpriteBatch.DrawString(SF, "Exit Game", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Exit Game").X / 2, MenuPos.Y += SF.MeasureString("High Scores").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);


                ///--DRAW SELECTION
                MenuPos = new Vector2(GameEngine.m_ScreenWidth / 2, LOGOV.Y + LOGOTShadow.Height + GameEngine.m_ScreenHeight * 0.05f);

                // With colorx at 200, the two play entries are green and the last two yellow.
                TextColor = new Color(0, colorx, 0);
                GameEngine.m_SpriteBatch.DrawString(SF, "Play Domination Mode", new Vector2(MenuPos.X - SF.MeasureString("Play Domination Mode").X / 2, MenuPos.Y), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.92f);

                GameEngine.m_SpriteBatch.DrawString(SF, "Play Isolation Mode", new Vector2(MenuPos.X - SF.MeasureString("Play Isolation Mode").X / 2, MenuPos.Y += SF.MeasureString("Play Domination Mode").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.92f);

                TextColor = new Color(colorx, colorx, 0);

                Name = "";
                if (Guide.IsTrialMode == true)
                {
                    TextColor = IfTrialC;
                    Name = IfTrial;
                }
                else
                {
                    Name = "High Scores";
                }
                GameEngine.m_SpriteBatch.DrawString(SF, Name, new Vector2(MenuPos.X - SF.MeasureString("High Scores").X / 2, MenuPos.Y += SF.MeasureString("Play Isolation Mode").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.92f);

                TextColor = new Color(colorx, colorx, 0);
                GameEngine.m_SpriteBatch.DrawString(SF, "Exit Game", new Vector2(MenuPos.X - SF.MeasureString("Exit Game").X / 2, MenuPos.Y += SF.MeasureString("High Scores").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.92f);



                ///--DRAW COMPENSATION
                MenuPos = new Vector2(GameEngine.m_ScreenWidth / 2, LOGOV.Y + LOGOTShadow.Height + GameEngine.m_ScreenHeight * 0.05f);
                TextColor = new Color(0, 0, 0);
                SCALECOMP = 1.001f;

                // The selected row is redrawn as "* label *" and shifted left by the width of "*
                // ", so the words inside the stars sit over the coloured text.
                Vector2 StarSize = SF.MeasureString("* ");

                 SCALEOFFSET = new Vector2(-OutlineOffset-StarSize.X, -OutlineOffset);

                 if (m_Selection == 0)
                {
                    GameEngine.m_SpriteBatch.DrawString(SF, "* Play Domination Mode *", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Play Domination Mode").X / 2, MenuPos.Y), TextColor, 0,
                    Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.93f);
                }
                if (m_Selection == 1)
                {
                    // The Isolation row's position is computed without changing MenuPos; MenuPos
                    // advances just after, ready for the rows below.
                    GameEngine.m_SpriteBatch.DrawString(SF, "* Play Isolation Mode *", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Play Isolation Mode").X / 2, MenuPos.Y + SF.MeasureString("Play Domination Mode").Y + 10), TextColor, 0,
                    Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.93f);
                }

                MenuPos.Y += SF.MeasureString("Play Domination Mode").Y + 10;

                // In trial mode this row shows the grey trial label without stars; TextColor is
                // set back to black afterwards so the Exit row's marker stays black.
                if (m_Selection == 2)
                {
                    Name = "";
                    if (Guide.IsTrialMode == true)
                    {
                        TextColor = IfTrialC;
                        Name = IfTrial;
                    }
                    else
                    {
                        Name = "* High Scores *";
                    }
                    GameEngine.m_SpriteBatch.DrawString(SF, Name, SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("High Scores").X / 2, MenuPos.Y + SF.MeasureString("Play Isolation Mode").Y + 10), TextColor, 0,
                    Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.93f);

                    TextColor = new Color(0, 0, 0);
                }

                // Each row's offset is added whether or not that row is selected, so later rows
                // keep their positions.
                MenuPos.Y += SF.MeasureString("Play Isolation Mode").Y + 10;
                if (m_Selection == 3)
                {
                    GameEngine.m_SpriteBatch.DrawString(SF, "* Exit Game *", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Exit Game").X / 2, MenuPos.Y + SF.MeasureString("High Scores").Y + 10), TextColor, 0,
                    Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.93f);
                }

                MenuPos.Y += SF.MeasureString("High Scores").Y + 10;

                // 0.03% of the width truncates to 0 below 3334 pixels, so the hint sits against
                // the right edge; at 720 high its bottom is 62 pixels above the screen's bottom
                // edge, drawn at 90% scale.
                int Xoffset = (int)(GameEngine.m_ScreenWidth * 0.0003f);
                int Yoffset = (int)(GameEngine.m_ScreenHeight * 0.087f);
                GameEngine.m_SpriteBatch.Draw(PressB, new Vector2(GameEngine.m_ScreenWidth-Xoffset- PressB.Width, GameEngine.m_ScreenHeight - Yoffset - PressB.Bounds.Height), PressB.Bounds, Color.White, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 1);

                ///--OUTLINE
                MenuPos = new Vector2(GameEngine.m_ScreenWidth / 2, LOGOV.Y + LOGOTShadow.Height + GameEngine.m_ScreenHeight * 0.05f);
                // Second outline pass: the same fonts and texts as before, now offset 1.5 pixels
                // down and right, so with the earlier up-left pass the text gets an outline on
                // both diagonals.
                SF = GameEngine.Content.Load<SpriteFont>("Fonts//BiggerTittle");
                SFPOP = GameEngine.Content.Load<SpriteFont>("Fonts//OneBiggerTittle");
                IfTrialC = new Color(colorx, colorx, colorx, 150);
                IfTrial = "High Scores <--Buy Full Game to Access";

                TextColor = new Color(0, 0, 0);

                SCALECOMP = 1.001f;
                SCALEOFFSET = new Vector2(OutlineOffset, OutlineOffset);

               

                GameEngine.m_SpriteBatch.DrawString(SFPOP, "Play Domination Mode", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Play Domination Mode").X / 2, MenuPos.Y), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);

                GameEngine.m_SpriteBatch.DrawString(SFPOP, "Play Isolation Mode", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Play Isolation Mode").X / 2, MenuPos.Y += SF.MeasureString("Play Domination Mode").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);

                Name = "";
                if (Guide.IsTrialMode == true)
                {
                    TextColor = new Color(0, 0, 0);
                    Name = IfTrial;
                }
                else
                {
                    Name = "High Scores";
                }
                GameEngine.m_SpriteBatch.DrawString(SF, Name, SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("High Scores").X / 2, MenuPos.Y += SF.MeasureString("Play Isolation Mode").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);

                TextColor = new Color(0, 0, 0);
                GameEngine.m_SpriteBatch.DrawString(SF, "Exit Game", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Exit Game").X / 2, MenuPos.Y += SF.MeasureString("High Scores").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);


                ///--DRAW SELECTION
                MenuPos = new Vector2(GameEngine.m_ScreenWidth / 2, LOGOV.Y + LOGOTShadow.Height + GameEngine.m_ScreenHeight * 0.05f);

                TextColor = new Color(0, colorx, 0);
                GameEngine.m_SpriteBatch.DrawString(SF, "Play Domination Mode", new Vector2(MenuPos.X - SF.MeasureString("Play Domination Mode").X / 2, MenuPos.Y), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.92f);

                GameEngine.m_SpriteBatch.DrawString(SF, "Play Isolation Mode", new Vector2(MenuPos.X - SF.MeasureString("Play Isolation Mode").X / 2, MenuPos.Y += SF.MeasureString("Play Domination Mode").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.92f);

                TextColor = new Color(colorx, colorx, 0);

                Name = "";
                if (Guide.IsTrialMode == true)
                {
                    TextColor = IfTrialC;
                    Name = IfTrial;
                }
                else
                {
                    Name = "High Scores";
                }
                GameEngine.m_SpriteBatch.DrawString(SF, Name, new Vector2(MenuPos.X - SF.MeasureString("High Scores").X / 2, MenuPos.Y += SF.MeasureString("Play Isolation Mode").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.92f);

                TextColor = new Color(colorx, colorx, 0);
                GameEngine.m_SpriteBatch.DrawString(SF, "Exit Game", new Vector2(MenuPos.X - SF.MeasureString("Exit Game").X / 2, MenuPos.Y += SF.MeasureString("High Scores").Y + 10), TextColor, 0,
                Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.92f);

                Xoffset = (int)(GameEngine.m_ScreenWidth * 0.0003f);
                Yoffset =(int)(GameEngine.m_ScreenHeight*0.087f);
                GameEngine.m_SpriteBatch.Draw(PressB, new Vector2(GameEngine.m_ScreenWidth - Xoffset - PressB.Width, GameEngine.m_ScreenHeight - Yoffset - PressB.Bounds.Height), PressB.Bounds, Color.White, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 1);
                // Ends the menu branch so the Press Start block below never draws in the same
                // call.
                return;
            }

            if(FirstRun==true)
            {
                // The prompt sits two text heights below the menu's top row, using the MenuPos,
                // black TextColor and up-left SCALEOFFSET set before the menu branch. It is drawn
                // in the large prompt font but centred with SF's width of "Press Start".
                float PromptOffsetY = SF.MeasureString("Pres Start").Y * 2;
                SpriteFont SFX = GameEngine.Content.Load<SpriteFont>("Fonts//PRESSTARTBIGTITTLE");

                GameEngine.m_SpriteBatch.DrawString(SFX, "Press Start", SCALEOFFSET + new Vector2(MenuPos.X - SF.MeasureString("Press Start").X / 2, MenuPos.Y + PromptOffsetY), TextColor, 0,
                    Vector2.Zero, SCALECOMP, SpriteEffects.None, 0.9f);
            }
        }

        /// <summary>
        /// Moves the balls against the walls each frame; nothing here checks FirstRun, so the balls
        /// keep moving behind the prompt too.
        /// </summary>
        public override void UpdateState(ref Engine GameEngine, GameTime gameTime)
        {
            m_WallManager.Update(GameMode.Isolation, GameEngine, false);
        }
        /// <summary>
        /// Nothing is released on leaving; the wall manager and textures stay referenced until
        /// StartState replaces them.
        /// </summary>
        public override void ExitState(ref Engine GameEngine)
        {
        }

    }
}
