/*
 * A game state that shows a help image for the isolation mode over a tiled background and waits
 * for a confirm press. Starting it loads the image and replaces the engine's sound system with a
 * new one that keeps the old one's game time. Each update after the first checks for a fresh Enter
 * or Start press, and that press switches the engine to a playing state set to isolation mode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Balls
{
  class DisplayHelpForIso : GameState
  {
    Texture2D spr;
    bool firstup;

    public DisplayHelpForIso()
    {

    }

    override public void StartState( ref Engine GameEngine)
    {
      spr = GameEngine.Content.Load<Texture2D>("IsoHelp");
      GameTime gt = GameEngine.m_SoundSystem.m_GameTime;
      GameEngine.m_SoundSystem = new CSoundSystem(GameEngine.Content, true, gt);
      // The first update is skipped, so the frame on which this state begins cannot trigger the
      // switch.
      firstup = true;

    }

    override public void ProcessInput(ref Engine GameEngine, GameTime gameTime, bool Paused)
    {

    }
    override public void DrawBuyMe(ref Engine GameEngine)
    {

    }
    override public void DrawState(ref Engine GameEngine, GameTime gameTime, bool Paused)
    {
      Texture2D back = GameEngine.Content.Load<Texture2D>("Sprites//Tile (1)");
      // Seven percent of each screen dimension is left as a border: at 1280 by 720 that is 89 and
      // 50, so the image fills (89, 50, 1102, 620).
      int bordx = (int)(GameEngine.m_ScreenWidth * 0.07);
      int bordy = (int)(GameEngine.m_ScreenHeight * 0.07);

      // A 15 by 15 grid of tiles, shifted up and left by half a tile, is drawn at depth 0, beneath
      // the help image at depth 1.
      for (int i = 0; i < 15; i++)
        for (int k = 0; k < 15; k++)
        {
          GameEngine.m_SpriteBatch.Draw(back, new Rectangle(-back.Width / 2 + i * back.Width, -back.Height / 2 + k * back.Height, back.Width, back.Height), new Rectangle(0, 0, back.Width, back.Height), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0);

        }
      GameEngine.m_SpriteBatch.Draw(spr, new Rectangle(bordx, bordy, GameEngine.m_ScreenWidth - bordx * 2, GameEngine.m_ScreenHeight - bordy * 2), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1.0f);


    }

    override public void UpdateState(ref Engine GameEngine, GameTime gameTime)
    {
      if (firstup)
        firstup = false;
      else
      {
        // Each test fires only when the key or button is down now but was not down in the previous
        // state. Enter, or Start on any of the four gamepads, counts.
        if (GameEngine.m_KeyboardState.IsKeyDown(Keys.Enter) && !GameEngine.m_oldKeyboardState.IsKeyDown(Keys.Enter) || (GameEngine.m_One_GamepadState.Buttons.Start == (ButtonState.Pressed) && GameEngine.m_One_oldGamepadState.Buttons.Start != (ButtonState.Pressed)) || (GameEngine.m_Two_GamepadState.Buttons.Start == (ButtonState.Pressed) && GameEngine.m_Two_oldGamepadState.Buttons.Start != (ButtonState.Pressed)) || (GameEngine.m_Three_GamepadState.Buttons.Start == (ButtonState.Pressed) && GameEngine.m_Three_oldGamepadState.Buttons.Start != (ButtonState.Pressed)) || (GameEngine.m_Four_GamepadState.Buttons.Start == (ButtonState.Pressed) && GameEngine.m_Four_oldGamepadState.Buttons.Start != (ButtonState.Pressed)))
        {
          PlayingGame Playingisolation = new PlayingGame();
          GameEngine.m_SoundSystem.PlayMenuEnter();
          Playingisolation.SetGameMode(GameMode.Isolation);
          GameEngine.m_GameStateManager.SetState(Playingisolation, GameEngine);

        }
      }


    }
    override public void ExitState(ref Engine GameEngine)
    {

    }
  }

}
