/*
 * Shows a full-screen purchase prompt over a tiled background and decides where the player goes
 * next. While the game is in trial mode, B, Y or Back on any of the four pads asks the engine to
 * open the marketplace for that pad, and a fresh Start or Enter press leaves the screen. Once the
 * trial flag clears, the next update leaves at once: either to the menu, or back into the saved
 * PlayingGame with its level-end display reset, its round bonus added to the score and high scores
 * saved. The public flags m_ISSPLASH and m_ExitOnLeave, both false by default, pick the
 * destination.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Balls
{
    class BuyMe : GameState
    {
        Texture2D spr;
        /// <summary>
        /// Set by StartState, so the first trial-mode update after entering the screen ignores
        /// Start and Enter.
        /// </summary>
        bool firstup;
        
        public int LevelTrialEndedAt = 0;

        
       /// <summary>
       /// Chooses where a non-splash exit goes: in trial mode, true quits the game and false opens
       /// the menu; after purchase, true opens the menu and false resumes OldPlayingGameState.
       /// </summary>
       public bool m_ExitOnLeave = false;
       /// <summary>
       /// When true, leaving by either path opens a MenuState with FirstRun set, and m_ExitOnLeave
       /// is not consulted.
       /// </summary>
       public bool m_ISSPLASH = false;

        Texture2D PressX;
        /// <summary>
        /// Resumed after a purchase when neither flag is set; it must be non-null before that path
        /// runs, because the code writes to its fields directly.
        /// </summary>
        public PlayingGame OldPlayingGameState = null;

        public override void StartState(ref Engine GameEngine)
        {
            spr = GameEngine.Content.Load<Texture2D>("BuyMe");
            PressX = GameEngine.Content.Load<Texture2D>("Sprites//PressX");
            firstup = true;
            
        
        }
        
        public override void ProcessInput(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {
            // IsButtonDown reports a held button on every frame, so holding one calls RequestBuy
            // each frame; RequestBuy only opens the marketplace while the Guide is hidden.
            if (GameEngine.m_One_GamepadState.IsButtonDown(Buttons.B) || GameEngine.m_One_GamepadState.IsButtonDown(Buttons.Y) || GameEngine.m_One_GamepadState.IsButtonDown(Buttons.Back))
            {

                GameEngine.RequestBuy(PlayerIndex.One);
            }
            if (GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.B) || GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.Y) || GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.Back))
            {
                GameEngine.RequestBuy(PlayerIndex.Two);
            }
            if (GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.B) || GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.Y) || GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.Back))
            {
                GameEngine.RequestBuy(PlayerIndex.Three);
            }
            if (GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.B) || GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.Y) || GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.Back))
            {
                GameEngine.RequestBuy(PlayerIndex.Four);
            }
        }


        void DrawBackGround(Engine GameEngine)
        {

            // Content.Load caches assets by name, so after the first frame this returns the
            // texture already loaded.
            Texture2D TileSprite = GameEngine.Content.Load<Texture2D>("Sprites//Tile (1)");
            // Lays out 15 by 15 copies at the texture's own size from the top-left; for example, a
            // 64-pixel tile would fill 960 by 960 pixels.
            for (int x = 0; x < 15; x++)
            {
                for (int y = 0; y < 15; y++)
                {
                    GameEngine.m_SpriteBatch.Draw(TileSprite, new Rectangle(x * TileSprite.Width, y * TileSprite.Height, TileSprite.Width, TileSprite.Height), new Rectangle(0, 0, TileSprite.Width, TileSprite.Height), Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                }

            }
        }
        public override void DrawBuyMe(ref Engine GameEngine)
        {
        }
        public override void DrawState(ref Engine GameEngine,  GameTime gameTime, bool Paused)
        {

            DrawBackGround(GameEngine);
            
            // Stretched to the full screen size. At depth 1 in the FrontToBack batch begun by
            // Engine.Draw, it sorts after the tiles at depth 0 and so is drawn over them.
            GameEngine.m_SpriteBatch.Draw(spr, new Rectangle(0, 0, GameEngine.m_ScreenWidth, GameEngine.m_ScreenHeight), spr.Bounds, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);

        }
        public override void UpdateState(ref Engine GameEngine,  GameTime gameTime)
        {
            // Guide.IsTrialMode stays true until the game is bought, so this branch keeps the
            // prompt up and the else branch runs on the first update after purchase.
            if (Guide.IsTrialMode)
            {
                if (this.firstup)
                {
                    // Only the first update after StartState is consumed here; Start and Enter are
                    // honoured from the second update on.
                    this.firstup = false;
                }
                else if (GameEngine.m_KeyboardState.IsKeyDown(Keys.Enter) && !GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Enter) || GameEngine.m_One_GamepadState.Buttons.Start == ButtonState.Pressed && GameEngine.m_One_oldGamepadState.Buttons.Start != ButtonState.Pressed || GameEngine.m_Two_GamepadState.Buttons.Start == ButtonState.Pressed && GameEngine.m_Two_oldGamepadState.Buttons.Start != ButtonState.Pressed || GameEngine.m_Three_GamepadState.Buttons.Start == ButtonState.Pressed && GameEngine.m_Three_oldGamepadState.Buttons.Start != ButtonState.Pressed || GameEngine.m_Four_GamepadState.Buttons.Start == ButtonState.Pressed && GameEngine.m_Four_oldGamepadState.Buttons.Start != ButtonState.Pressed)
                {
                    // Reached only on a press edge: Enter, or Start on any pad, is down now but
                    // was up in the old state that Engine.Update reads after the previous frame's
                    // update, so a held Start fires once.
                    GameEngine.m_SoundSystem.PlayMenuEnter();

                    if (!this.m_ISSPLASH)
                    {
                        if (this.m_ExitOnLeave)
                        {
                            GameEngine.Exit();
                        }
                        else
                        {
                            GameEngine.m_GameStateManager.SetState(new MenuState(), GameEngine);
                        }
                    }
                    else if (this.m_ISSPLASH)
                    {

                        MenuState temp = new MenuState();
                        // FirstRun is set on both splash exits before the menu state is handed to
                        // the manager.
                        temp.FirstRun = true;
                        GameEngine.m_GameStateManager.SetState(temp, GameEngine);


                    }
                }
            }
            else
            {
                // Purchase detected: this path runs without waiting for any input.
                GameEngine.m_SoundSystem.PlayLongWin();

                if (!this.m_ISSPLASH)
                {
                    if (this.m_ExitOnLeave)
                    {
                        GameEngine.m_GameStateManager.SetState(new MenuState(), GameEngine);
                    }
                    else
                    {
                        // The saved game object itself is resumed; the assignments below clear its
                        // statistics and bonus display flags and zero its level-start, wall and
                        // bonus-draw counters before it is put back.
                        PlayingGame stateback = OldPlayingGameState;
                        stateback.FirstTimeLevelStart = false;
                        stateback.SkippedStats = false;
                        stateback.StatDisplay1 = false;
                        stateback.StatDisplay2 = false;
                        stateback.StatDisplay3 = false;
                        stateback.StatDisplay4 = false;
                        stateback.StatDisplay5 = false;
                        stateback.StatDisplay6 = false;
                        stateback.StatDisplay7 = false;
                        stateback.StatDisplay8 = false;


                        stateback.FinishedWithStatsLastFram = false;
                        GameEngine.m_SoundSystem.PlayStatClick();
                        stateback.LevelStartedCounter = 0;
                        stateback.DisplayFinnalBonusesMode = false;
                        stateback.m_WallManager.m_DrawingLevelEnd = false;
                        stateback.m_WallsUsed = 0;
                        stateback.bonusDrawcounter = 0;

                        // The round's bonus is folded into the score before saving, so the saved
                        // score includes it; for example, 1200 plus a 300 bonus saves 1500.
                        stateback.m_WallManager.m_Score += stateback.BonusesthisRound;

                        int tempint = 0;
                        // Mode flag passed to the save: 0 for Domination, 1 for any other mode.
                        if (stateback.m_CurrentGameMode == GameMode.Domination)
                        {
                            tempint = 0;
                        }
                        else
                        {
                            tempint = 1;
                        }


                        GameEngine.m_SoundSystem.PlayNextLevelOrRestartSound();

                        // Saves the session id, current level, repeat count, the updated score,
                        // the mode flag and the engine's master index number.
                        GameEngine.m_SaveSystem.SaveHighScores(GameEngine, GameEngine.m_SessionID, stateback.m_LevelManager.m_CurrentLevel, stateback.m_TimesRepeated, stateback.m_WallManager.m_Score, tempint, GameEngine.m_MASTERINDEXNUMBER);
                        // Assigned straight to CurrentState rather than through SetState, so the
                        // object resumes with every field not reset above left as it was.
                        GameEngine.m_GameStateManager.CurrentState = stateback;
                    }
                }
                else if (this.m_ISSPLASH)
                {

                    MenuState temp = new MenuState();
                    temp.FirstRun = true;
                    GameEngine.m_GameStateManager.SetState(temp, GameEngine);


                }



            }
        }
        public override void ExitState(ref Engine GameEngine)
        {
          
        }
    }   
}
