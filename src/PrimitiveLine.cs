using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Balls
{
    /// <summary>
    /// A line through a list of points, drawn one pixel thick by stretching and rotating the line
    /// texture between each pair of consecutive points.
    /// </summary>
    public class PrimitiveLine
    {
        Texture2D m_Texture;
        List<Vector2> m_Vectors;
        public Color Colour;

        public PrimitiveLine(Texture2D texture)
        {
            m_Texture = texture;
            m_Vectors = new List<Vector2>();
            Colour = Color.White;
        }

        public void AddVector(Vector2 vector)
        {
            m_Vectors.Add(vector);
        }

        public void ClearVectors()
        {
            m_Vectors.Clear();
        }

        public void Render(SpriteBatch spriteBatch)
        {
            for (int i = 1; i < m_Vectors.Count; i++)
            {
                Vector2 start = m_Vectors[i - 1];
                Vector2 span = m_Vectors[i] - start;
                float angle = (float)Math.Atan2(span.Y, span.X);
                // The whole texture is scaled to the line's length and to one pixel of height.
                Vector2 scale = new Vector2(span.Length() / m_Texture.Width, 1f / m_Texture.Height);
                spriteBatch.Draw(m_Texture, start, null, Colour, angle, Vector2.Zero, scale, SpriteEffects.None, 1f);
            }
        }
    }
}
