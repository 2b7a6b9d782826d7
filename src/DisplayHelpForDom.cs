/*
 * Shows a full-screen help image over a tiled background and waits for a confirm press before
 * starting a Domination game. StartState loads the image and swaps in a new sound system that
 * carries over the old one's game time. UpdateState ignores its first call, then on a fresh press
 * replaces itself with a PlayingGame through the state manager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Balls
{
    class DisplayHelpForDom : GameState
    {

        private Texture2D spr;
        private bool firstup;



        public DisplayHelpForDom()
        {

        }

        public override void StartState(ref Engine GameEngine)
        {
            spr = GameEngine.Content.Load<Texture2D>("DomHelp");

            // The old sound system's game time is read before the field is overwritten, then
            // handed to the new CSoundSystem.
            GameTime gm = GameEngine.m_SoundSystem.m_GameTime;
            GameEngine.m_SoundSystem = new Balls.CSoundSystem(GameEngine.Content, true, gm);
            firstup = true;
        }

        public override void ProcessInput(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {

        }

        public override void DrawState(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {

            Texture2D tex = GameEngine.Content.Load<Texture2D>("Sprites//Tile (1)");

            // Insets the help image by 7% of the screen on each side: at 1280x720 the offsets are
            // 89 and 50, giving a 1102x620 rectangle at (89,50).
            int offsetX = (int)(GameEngine.m_ScreenWidth * 0.07);
            int offsetY = (int)(GameEngine.m_ScreenHeight * 0.07);

            for (int x = 0; x < 15; x++)
            {
                for (int y = 0; y < 15; y++)
                {
                    // Tiles start half a tile up and left of the screen corner, so the grid is
                    // shifted and partly clipped at the top-left.
                    GameEngine.m_SpriteBatch.Draw(tex, new Rectangle(-(tex.Width / 2) + (x * tex.Width), -(tex.Height / 2) + (y * tex.Height), tex.Width, tex.Height), new Rectangle(0, 0, tex.Width, tex.Height), Color.White);
                }
            }
            GameEngine.m_SpriteBatch.Draw(spr, new Rectangle(offsetX, offsetY, GameEngine.m_ScreenWidth - offsetX*2, GameEngine.m_ScreenHeight - offsetY*2), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1.0f);
        }

        public override void DrawBuyMe(ref Engine GameEngine)
        {

        }

        public override void UpdateState(ref Engine GameEngine, GameTime gameTime)
        {
            // The first update after StartState returns without reading input, so checks begin on
            // the next call.
            if (firstup) { firstup = false; return; }
            // Each test needs the key or button to be down now and up in the previous snapshot, so
            // holding it fires only once; Enter or Start on any of the four pads counts.
            if ((GameEngine.m_KeyboardState.IsKeyDown(Keys.Enter) && !GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Enter)) ||
                (GameEngine.m_One_GamepadState.Buttons.Start == ButtonState.Pressed && GameEngine.m_One_oldGamepadState.Buttons.Start != ButtonState.Pressed) ||
                (GameEngine.m_Two_GamepadState.Buttons.Start == ButtonState.Pressed && GameEngine.m_Two_oldGamepadState.Buttons.Start != ButtonState.Pressed) ||
                (GameEngine.m_Three_GamepadState.Buttons.Start == ButtonState.Pressed && GameEngine.m_Three_oldGamepadState.Buttons.Start != ButtonState.Pressed) ||
                (GameEngine.m_Four_GamepadState.Buttons.Start == ButtonState.Pressed && GameEngine.m_Four_oldGamepadState.Buttons.Start != ButtonState.Pressed))
            {
                {
                    PlayingGame gs = new PlayingGame();
                    GameEngine.m_SoundSystem.PlayMenuEnter();
                    gs.SetGameMode(GameMode.Domination);
                    GameEngine.m_GameStateManager.SetState(gs, GameEngine);
                }
            }
        }

        public override void ExitState(ref Engine GameEngine)
        {

        }
    }
}
