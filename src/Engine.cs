/*
 * Runs the game loop and owns the graphics, sprite batch, sound, frame counter, save system and
 * state manager that game states reach through the Engine reference. Each Update reads fresh
 * mouse, keyboard and four gamepad states, lets the current state handle input and update, then
 * reads the devices again into the old fields so the next frame can detect press edges. Draw
 * renders the current state in one depth-sorted batch and the debug overlay in a second.
 * RequestBuy checks the sign-in of the requesting pad before opening the marketplace, and shows a
 * dialog when that pad cannot buy.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Balls
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Engine : Microsoft.Xna.Framework.Game
    {
        public int m_ScreenWidth = 1280;
        public int m_ScreenHeight = 720;
        public GraphicsDeviceManager m_Graphics;
        public SpriteBatch m_SpriteBatch;
        public CSoundSystem m_SoundSystem;
        public FrameRateCounter m_FrameCounter;
        public DebugDisplay m_Debug;


        /// <summary>
        /// Current readings per pad, filled at the start of Update.
        /// </summary>
        public GamePadState m_One_GamepadState;
        public GamePadState m_Two_GamepadState;
        public GamePadState m_Three_GamepadState;
        public GamePadState m_Four_GamepadState;
        /// <summary>
        /// Readings taken after the previous frame's state update; comparing them with the current
        /// ones gives press edges.
        /// </summary>
        public GamePadState m_One_oldGamepadState;
        public GamePadState m_Two_oldGamepadState;
        public GamePadState m_Three_oldGamepadState;
        public GamePadState m_Four_oldGamepadState;

        public int m_SessionID = 0;
        public SavesManager m_SaveSystem = null;

        public MouseState m_MouseState;
        public KeyboardState m_KeyboardState;
        public MouseState m_oldMouseState;
        public KeyboardState m_oldKeyboardState;
        public PlayerIndex m_MASTERINDEX = PlayerIndex.One;
        public int m_MASTERINDEXNUMBER = 0;

        public GameStateManager m_GameStateManager;
        public Random m_Random = null;
        public bool m_GamePaused = false;

        public Engine()
        {

            this.Components.Add(new GamerServicesComponent(this)); //Enable the Guide stuff
           
           

            m_Graphics = new GraphicsDeviceManager(this);
            m_SaveSystem = new SavesManager();

          

            // Set here, passed to the back-buffer preferences and read back, so the fields end as
            // 1280 by 730 and replace the 720 given at the field.
            m_ScreenHeight = 730;
            m_ScreenWidth = 1280;



            m_Graphics.PreferredBackBufferWidth = m_ScreenWidth;
            m_Graphics.PreferredBackBufferHeight = m_ScreenHeight;
            m_ScreenHeight = m_Graphics.PreferredBackBufferHeight;
            m_ScreenWidth = m_Graphics.PreferredBackBufferWidth;
           
            Content.RootDirectory = "Content";
            m_GamePaused = false;
            m_Random = new Random();
        }

        public void DisplayWrongControlerDialog()
        {
            try { //Try Catch since this can potentially have errors and I don't want users to experience problems according to Microsoft's recommendations
                List<string> options = new List<string>();
                options.Add("Continue");


                // Shows one button, Continue, with index 0 as the default; GetMBResult is the
                // callback that completes the asynchronous box.
                Guide.BeginShowMessageBox("Please use a different controller to buy", "The controller you are using is not signed into a valid xbox live profile. Please dismiss this message and use a controller that is signed into an valid xbox live profile to buy the game. Thank you for your support! and I hope you enjoy the full game!", options, 0, MessageBoxIcon.Alert, GetMBResult, null);
            }
            catch (Microsoft.Xna.Framework.GamerServices.GuideAlreadyVisibleException e) { }
        }

        protected void GetMBResult(IAsyncResult r)
        {
            // Completes the box started in DisplayWrongControlerDialog; the chosen button is not
            // read, since only one exists.
            Guide.EndShowMessageBox(r);
        }
        public void RequestBuy(PlayerIndex index)
        {

            try
            { //Try Catch since this can potentially have errors and I don't want users to experience problems according to Microsoft's recommendations
                SignedInGamer tempGamer = null;

                // Scans every signed-in gamer for the requesting pad; if more than one matched,
                // the last match would be kept.
                for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
                {


                    if (Gamer.SignedInGamers[i].PlayerIndex == index)
                    {
                        tempGamer = Gamer.SignedInGamers[i];

                    }



                }
                // A pad with no gamer, a guest, or a gamer not signed in to Live gets the dialog
                // and no marketplace.
                if (tempGamer != null)
                {
                    if ((tempGamer.IsGuest == true || tempGamer.IsSignedInToLive == false))
                    {
                        DisplayWrongControlerDialog();
                        return;
                    }
                }
                else if (tempGamer == null)
                {
                    DisplayWrongControlerDialog();
                    return;
                }
                // Opens the marketplace only while the Guide is hidden and the game is still a
                // trial, so repeated calls from a held button do nothing once it is showing.
                if (Guide.IsVisible == false && Guide.IsTrialMode == true)
                    Guide.ShowMarketplace(index);
            }
            catch (System.IndexOutOfRangeException E)
            { //Indicates the Signed in Gamer with that index doesn't actually exist
                // A missing gamer or a privilege failure leads to the same dialog;
                // GuideAlreadyVisibleException is dropped because a Guide screen is already up.
                DisplayWrongControlerDialog();
            }
            catch (Microsoft.Xna.Framework.GamerServices.GamerPrivilegeException e)
            {
                DisplayWrongControlerDialog();
            }
            catch (Microsoft.Xna.Framework.GamerServices.GuideAlreadyVisibleException e) { }
        }
        protected override void Initialize()
        {

            base.Initialize();
        
        }
  
        protected override void LoadContent()
        {
          
         
              
                m_SpriteBatch = new SpriteBatch(GraphicsDevice);
                m_GameStateManager = new GameStateManager();
                m_FrameCounter = new FrameRateCounter(Content);
                m_SoundSystem = new CSoundSystem(Content, false);

                // The first state is set before m_Debug exists; m_Debug is first used in Draw,
                // which runs after LoadContent.
                m_GameStateManager.SetState(new Splash1(),this);
                 m_Debug = new DebugDisplay(this.Content);
          
        }

        /// <summary>
        /// True fills the current fields and false the old ones. Only the chosen pad is read, but
        /// mouse and keyboard are read on every call, so with four calls a frame the last reading
        /// is the one kept.
        /// </summary>
        public void FillInput(GameTime gameTime, PlayerIndex index, bool SetOldORNew)
        {
            if (SetOldORNew)
            {

                m_MouseState = Microsoft.Xna.Framework.Input.Mouse.GetState();
                m_KeyboardState = Microsoft.Xna.Framework.Input.Keyboard.GetState();


                switch (index)
                {
                    case PlayerIndex.One:
                        m_One_GamepadState = GamePad.GetState(index, GamePadDeadZone.Circular);
                        break;
                    case PlayerIndex.Two:
                        m_Two_GamepadState = GamePad.GetState(index, GamePadDeadZone.Circular);
                        break;
                    case PlayerIndex.Three:
                        m_Three_GamepadState = GamePad.GetState(index, GamePadDeadZone.Circular);
                        break;
                    case PlayerIndex.Four:
                        m_Four_GamepadState = GamePad.GetState(index, GamePadDeadZone.Circular);
                        break;
                }


            }
            if (!SetOldORNew)
            {

                m_oldMouseState = Microsoft.Xna.Framework.Input.Mouse.GetState();
                m_oldKeyboardState = Microsoft.Xna.Framework.Input.Keyboard.GetState();


                switch (index)
                {

                    case PlayerIndex.One:
                        m_One_oldGamepadState = GamePad.GetState(index, GamePadDeadZone.Circular);
                        break;
                    case PlayerIndex.Two:
                        m_Two_oldGamepadState = GamePad.GetState(index, GamePadDeadZone.Circular);
                        break;
                    case PlayerIndex.Three:
                        m_Three_oldGamepadState = GamePad.GetState(index, GamePadDeadZone.Circular);
                        break;
                    case PlayerIndex.Four:
                        m_Four_oldGamepadState = GamePad.GetState(index, GamePadDeadZone.Circular);
                        break;
                }

            }
        }

        string text = "";
        string[] words;
        string[] widthwords;
        string[] heightwords;

        protected override void Update(GameTime gameTime)
        {
       
            // Order matters: fresh readings come first, then the state handles input and updates
            // against the old fields, and only after that are the old fields refreshed.
            FillInput(gameTime, PlayerIndex.One, true);
            FillInput(gameTime, PlayerIndex.Two, true);
            FillInput(gameTime, PlayerIndex.Three, true);
            FillInput(gameTime, PlayerIndex.Four, true);

            m_SoundSystem.Update(gameTime);
            m_FrameCounter.Update(gameTime);

            m_GameStateManager.ProcessInput(this, gameTime, m_GamePaused);
            m_GameStateManager.Update(this, gameTime, m_GamePaused);
           
                // Read from the devices again rather than copied, so the next frame's edge tests
                // compare against the state just after this update.
                FillInput(gameTime, PlayerIndex.One, false);
                FillInput(gameTime, PlayerIndex.Two, false);
                FillInput(gameTime, PlayerIndex.Three, false);
                FillInput(gameTime, PlayerIndex.Four, false);
            
            base.Update(gameTime);
        }
      

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(new Color(125, 125, 125));
     

            // FrontToBack sorts sprites by layer depth, so states pick what appears on top through
            // depth rather than through draw order.
            m_SpriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
           
            this.m_GameStateManager.Draw(this, gameTime, m_GamePaused);
            
        
            m_SpriteBatch.End();

            // A batch of its own, drawn in call order, keeps the debug lines over every screen.
            m_SpriteBatch.Begin();
            // Without this reset the debug column would keep growing, pushing each frame's text
            // further down.
            m_Debug.ResetFrame();
            // The fps line is routed through m_Debug, so it takes the first slot of the column.
            m_FrameCounter.Draw(gameTime, m_SpriteBatch, false, m_Debug);
            m_SpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
