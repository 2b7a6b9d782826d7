/*
 * Measures frames per second by counting Draw calls and latching the count whenever Update has
 * gathered more than one second of game time. Draw then prints the latest figure as a debug line.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Balls
{
    public class FrameRateCounter
    {
        TimeSpan elapsedTime = TimeSpan.Zero;
        SpriteFont spriteFont;

        int frameRate = 0;
        int frameCounter = 0;




        public FrameRateCounter(ContentManager Content)
        {
            spriteFont = Content.Load<SpriteFont>("Fonts//FrameRateFont");
        }

     
        public void Update(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime;

            // Strictly more than one second. Subtracting one second keeps the overshoot, so 1.016
            // s leaves 0.016 s toward the next window, and a longer gap drains one second per
            // update.
            if (elapsedTime > TimeSpan.FromSeconds(1))
            {
                elapsedTime -= TimeSpan.FromSeconds(1);
                frameRate = frameCounter;
                frameCounter = 0;
            }
        }

      
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool beginDrawling, DebugDisplay Debug)
        {
            // Counting here measures drawn frames, which can fall below the update count when the
            // game skips draws.
            ++this.frameCounter;
            string fps = string.Format ("fps: {0}",this.frameRate);


            Debug.Draw(spriteBatch, fps, false);

        }
    }
}
