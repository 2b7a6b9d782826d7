/*
 * Writes debug text in a loaded sprite font and stacks the strings drawn during a frame in a
 * column from the top-left. ResetFrame starts the column again, and Engine.Draw calls it at the
 * start of its debug batch each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
 

namespace Balls
{
   public class DebugDisplay
   {
       
       
       SpriteFont font = null;
       int DebugStringCounter = 0;
       
       public DebugDisplay(ContentManager Content)
       {
          
         
           font = Content.Load<SpriteFont>("Fonts//Font");

           DebugStringCounter = 0;
       }
       
       /// <summary>
       /// Each string drawn in a frame goes on the next line down from the top left.
       /// </summary>
       public void Draw(SpriteBatch spriteBatch, string debugInfo, bool beginDrawling)
       {
           // String n of the frame sits at y = n × LineSpacing; with 20-pixel spacing, the third
           // string starts at y = 40.
           Draw(new Vector2(0, DebugStringCounter * font.LineSpacing), spriteBatch, debugInfo, beginDrawling);
           DebugStringCounter++;
       }
       public void Draw(Vector2 Position, SpriteBatch spriteBatch, string debugInfo, bool beginDrawling)
       {
            spriteBatch.DrawString(font, debugInfo, Position, Color.White);
             // Both passes use the same position, so in a batch drawn in call order the red text
             // covers the white.
             spriteBatch.DrawString(font, debugInfo, Position, Color.Red);

       }

       
       public void ResetFrame()
       {
           DebugStringCounter = 0;
       }
   }
}
