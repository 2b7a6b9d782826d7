/*
 * Owns the floating score numbers: it adds them, advances them, removes expired ones and draws the
 * rest.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Balls
{
    public class PointSystem
    {
        public List<ScorePoint> m_Points;
        public List<SpriteFont> m_PossibleFonts;
        public Random rand;

        public PointSystem(List<SpriteFont> ScoreFonts)
        {
            rand = new Random();
            m_Points = new List<ScorePoint>();
            m_PossibleFonts = ScoreFonts;
        }


        public void Add(Vector2 position, int Score)
        {
            // New points are red and rise 2 to 6 per update, since Next(5) yields 0 to 4. Their
            // life starts at 4 and loses 0.1 per update, so they expire after about 41 updates.
            m_Points.Add(new ScorePoint(position, Color.Red, Score, rand.Next(5) + 2, 4, .1f));
        }
        public void Add(ScorePoint newPoint)
        {

            m_Points.Add(newPoint);
        }

        public void Update()
        {
            for (int i = 0; i < m_Points.Count; i++)
            {
                m_Points[i].Update();
                // A point whose life has run out is dropped, so it is neither moved nor drawn
                // again.
                if (m_Points[i].m_Active == false)
                {
                    m_Points.RemoveAt(i);
                    // Stepping i back makes the next pass check the point that slid into this
                    // slot.
                    i--;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < m_Points.Count; i++)
            {
                // Only the first font is used, so the list needs at least one entry.
                m_Points[i].Draw(spriteBatch, m_PossibleFonts[0]);
            }
        }
    }
}
