/*
 * Holds the active GameState and forwards the engine's per-frame input, update and draw calls to
 * it. SetState runs ExitState on the old state before StartState on the new one, both with the
 * same engine.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Balls {
    public class GameStateManager
    {
        public enum GameStates
        {
            Menu = 0,
            TestingNetwork,
            TestingObjects,
            TestingAI
        };

        public GameState CurrentState;

        public GameStateManager()
        {
            CurrentState = new PlayingGame();
        }

        public void SetState(GameState NewState, Engine GameEngine)
        {
            CurrentState.ExitState(ref GameEngine);
            CurrentState = NewState;
            CurrentState.StartState(ref GameEngine);
        }

        /// <summary>
        /// The X check reads whether the button is held, not whether it was freshly pressed, so
        /// RequestBuy is called on every call while it stays down, once per pad.
        /// </summary>
        public void ProcessInput(Engine GameEngine, GameTime gameTime, bool Paused)
        {
            CurrentState.ProcessInput(ref GameEngine, gameTime, Paused);

            if (GameEngine.m_One_GamepadState.IsButtonDown(Buttons.X))
            {
                GameEngine.RequestBuy(PlayerIndex.One);
            }
            if (GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.X))
            {
                GameEngine.RequestBuy(PlayerIndex.Two);
            }
            if (GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.X))
            {
                GameEngine.RequestBuy(PlayerIndex.Three);
            }
            if (GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.X))
            {
                GameEngine.RequestBuy(PlayerIndex.Four);
            }
        }

        public void Update(Engine GameEngine, GameTime gameTime, bool Paused)
        {
            // While paused the state gets no UpdateState call, though ProcessInput and Draw still
            // reach it.
            if (!Paused)
            {
                CurrentState.UpdateState(ref GameEngine, gameTime);
            }
        }

        public void Draw(Engine GameEngine, GameTime gameTime, bool Paused)
        {
            CurrentState.DrawState(ref GameEngine, gameTime, Paused);
            // The buy prompt is drawn after the state itself, and only in trial mode.
            if (Guide.IsTrialMode)
            {
                CurrentState.DrawBuyMe(ref GameEngine);
            }
        }

    }
}
