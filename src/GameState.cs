/*
 * Declares the hooks every game state subclass must implement: start, input, update, draw, a buy
 * prompt and exit, each given the shared Engine.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Balls
{
    public abstract class GameState
    {
        /// <summary>
        /// Passing Engine by ref lets an implementation replace the caller's Engine reference, not
        /// only change its contents.
        /// </summary>
        public abstract void StartState(ref Engine GameEngine);

        public abstract void ProcessInput(ref Engine GameEngine, GameTime gameTime, bool Paused);

        public abstract void UpdateState(ref Engine GameEngine, GameTime gameTime);

        public abstract void DrawState(ref Engine GameEngine, GameTime gameTime, bool Paused);

        public abstract void DrawBuyMe(ref Engine GameEngine);

        public abstract void ExitState(ref Engine GameEngine);
    }
}
