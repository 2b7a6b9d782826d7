/*
 * A single score number that rises on screen by its speed each update while its life decays, and
 * turns inactive once life drops below zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Balls
{
  public class ScorePoint
  {
    public Vector2 m_Position;
    public Color m_Color;
    public int m_Value;
    public int m_Speed;
    public float m_CurrentLife;
    public float m_Decay;
    public bool m_Active;



    public ScorePoint(Vector2 Position, Color col, int points, int speed, float StartLife, float Decay)
    {
      m_Value = points;
      m_Position = Position;
      m_Color = col;
      m_Speed = speed;
      m_CurrentLife = StartLife;
      m_Decay = Decay;
      m_Active = true;
    }

    public void Update()
    {
      m_Position.Y -= m_Speed;
      m_CurrentLife -= m_Decay;
      // A life of exactly zero still counts as active; only a negative value ends it.
      if (m_CurrentLife < 0)
      {
        m_Active = false;
      }
    }

    public void Draw(SpriteBatch spriteBatch, SpriteFont font)
    {
      // The number is drawn unscaled and unrotated at layer depth 1.
      spriteBatch.DrawString(font, m_Value.ToString(), m_Position, m_Color, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
    }
  }

}
