/*
 * Shows the startup splash screen. On entry it creates a non-cycling sound system that loops one
 * song and loads the splash texture. DrawState then counts draw calls to decide when to move on.
 * Outside trial mode, a second image is shown before BuyMe; in trial mode, BuyMe follows the first
 * image directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Balls
{
     class Splash1 : GameState
    {

        private Texture2D spr;
        private int cnt;
        /// <summary>
        /// True once the second, non-trial image has replaced the first.
        /// </summary>
        private bool CHANGED;

        public Splash1()
        {
            
        }

        public override void StartState(ref Engine GameEngine)
        {
            // Replaces the engine's sound system. The false flag turns off playlist cycling, so
            // the song set below loops until another state changes the music.
            GameEngine.m_SoundSystem = new CSoundSystem(GameEngine.Content, false);
            GameEngine.m_SoundSystem.SetSong(GameEngine.Content.Load<Microsoft.Xna.Framework.Media.Song>("Sounds/ballsNwalls04"));
            cnt = 0;
            CHANGED = false;
            spr = GameEngine.Content.Load<Texture2D>("SplashScreen");
        }

        public override void ProcessInput(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {
        }

        /// <summary>
        /// Tiles a 15 by 15 grid of the tile texture from the top-left corner, each cell the
        /// texture's own size.
        /// </summary>
        private void DrawBackGround(Balls.Engine GameEngine)
        {
            Texture2D Tile = GameEngine.Content.Load<Texture2D>("Sprites//Tile (1)");
            for (int i = 0 ; i < 15 ; i++)
            {
                for (int q = 0; q < 15; q++)
                {
                    GameEngine.m_SpriteBatch.Draw(Tile, new Rectangle(i * Tile.Width , q *Tile.Height, Tile.Width ,Tile.Height), new Rectangle(0,0 , Tile.Width, Tile.Height) , Color.White);
                }
            }
        }

        public override void DrawBuyMe(ref Engine GameEngine)
        {
            
        }

        public override void DrawState(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {
            // Timing is counted in draw calls, not game time. The first image lasts 300 draws and
            // the second 110.
            cnt++;
            int Length = 300;
            if (CHANGED)
            {
                Length = 110;
            }
            if (cnt == Length)
            {
                if (Guide.IsTrialMode == false && CHANGED == false)
                {
                    CHANGED = true;
                    cnt = 0;
                    spr = GameEngine.Content.Load<Texture2D>("NoTrialSplash");
                }
                else if (Guide.IsTrialMode == true || CHANGED == true)
                {
                    // BuyMe is entered with its splash flag set, so it knows it follows the splash
                    // screen.
                    BuyMe Blah = new BuyMe();
                    Blah.m_ISSPLASH = true;
                    GameEngine.m_GameStateManager.SetState(Blah, GameEngine);
                }
            }
            // Stretched over the full screen width and the screen height plus 10 pixels, at layer
            // depth 1.
            GameEngine.m_SpriteBatch.Draw(spr, new Rectangle(0, 0, GameEngine.m_ScreenWidth,GameEngine.m_ScreenHeight + 10), spr.Bounds, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1f);
   
        }

        public override void UpdateState(ref Engine GameEngine, GameTime gameTime)
        {
        }

        public override void ExitState(ref Engine GameEngine)
        {
        }
    }
}
