/*
 * Models one wall as a rectangle backed by a four-vertex collision polygon. The constructor builds
 * the polygon from the start rectangle. Update and Extend move pairs of vertices by a distance,
 * and UpdateBoundingBox then rebuilds m_Wall and m_WallArea from the vertices, so the polygon
 * decides the wall's size. Draw renders end caps, a middle span and two coloured halves. It
 * shrinks m_Wall while it works and restores it before returning.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;

namespace Balls
{
    public class Wall
    {
        /// <summary>
        /// Axis-aligned bounds, recomputed from the collision vertices by UpdateBoundingBox after
        /// each change.
        /// </summary>
        public Rectangle m_Wall;
        public Texture2D m_Sprite;
        public Texture2D m_LockTexture;
        public Color m_Color;

        public Direction m_DirectionOne, m_DirectionTwo;
        /// <summary>
        /// Width in pixels of each end cap drawn by Draw. It is static, so every wall shares it.
        /// </summary>
        public static int Extra = 4;
        public int m_Speed;
        public bool m_Active;
        /// <summary>
        /// ExtendingOne and ExtendingTwo choose which of the two directions Update moves on each
        /// call.
        /// </summary>
        public bool m_ExtendingOne,m_ExtendingTwo,m_ActiveOne,m_ActiveTwo,m_LockedOne,m_LockedTwo;
        public CollisionObject m_CollisionObject;
        /// <summary>
        /// Width times height of the bounds in pixels, set together with m_Wall.
        /// </summary>
        public float m_WallArea;
        /// <summary>
        /// Centre of the start rectangle, fixed at construction. Draw measures both halves from it.
        /// </summary>
        public Vector2 m_CenterPosition;

        //Direction being the direction for the top and left pieces
        public Wall(Rectangle Start, Direction directionOne, Direction directionTwo, int speed, Texture2D Sprite, Texture2D LockTexture, Color color, bool ExtendOne, bool ExtendTwo, int CollisionGroup)
        {
            m_ActiveOne = true;
            m_ActiveTwo = true;
            // Uses integer division: a start width of 9 puts the centre 4 pixels to the right of
            // X.
            m_CenterPosition = new Vector2(Start.X + Start.Width/2, Start.Y + Start.Height / 2);
            m_Wall = Start;
            m_Color = color;
            m_Sprite = Sprite;
            m_Speed = speed;
            m_DirectionOne = directionOne;
            m_DirectionTwo = directionTwo;
            m_Active = true;
            //For Splash screen effect
            m_ExtendingOne = ExtendOne;
            m_ExtendingTwo = ExtendTwo;
            m_WallArea = 0;

            
            // Extend and Draw depend on this vertex order: 0 is (X,Y), 1 is (X,Y+H), 2 is
            // (X+W,Y+H) and 3 is (X+W,Y).
            List<Vector2> points = new List<Vector2>();
            points.Add(new Vector2(Start.X, Start.Y));
            points.Add(new Vector2(Start.X, Start.Y + Start.Height));
            points.Add(new Vector2(Start.X + Start.Width, Start.Y + Start.Height));
            points.Add(new Vector2(Start.X + Start.Width, Start.Y));
            m_LockTexture = LockTexture;
            m_CollisionObject = new CollisionObject(points, CollisionGroup);
            // Sets the bounds and area from the polygon right away, so they agree with it before
            // the first Update.
            UpdateBoundingBox();
        }

        /// <summary>
        /// Each set flag moves its direction by m_Speed pixels per call. Extend already refreshes
        /// the bounds; the call at the end covers the case where neither flag is set.
        /// </summary>
        public void Update()
        {
            //Unless the splash screen is on no extending will happen
            if (m_ExtendingOne)
            {
                Extend(m_DirectionOne,m_Speed);
            }
            if (m_ExtendingTwo)
            {
                Extend(m_DirectionTwo, m_Speed);
            }
            UpdateBoundingBox();
        }

        /// <summary>
        /// Scans all vertices for the smallest and largest X and Y. For example, vertices (10,20),
        /// (10,60), (18,60) and (18,20) give a rectangle at 10,20 of size 8 by 40, with area 320.
        /// The rectangle truncates to int, while the area uses the float sizes.
        /// </summary>
        public void UpdateBoundingBox()
        {
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < m_CollisionObject.m_Vertices.Count; i++)
            {

                if (m_CollisionObject.m_Vertices[i].X > max.X)
                {
                    max.X = m_CollisionObject.m_Vertices[i].X;
                }
                if (m_CollisionObject.m_Vertices[i].Y > max.Y)
                {
                    max.Y = m_CollisionObject.m_Vertices[i].Y;
                }
                if (m_CollisionObject.m_Vertices[i].X < min.X)
                {
                    min.X = m_CollisionObject.m_Vertices[i].X;
                }
                if (m_CollisionObject.m_Vertices[i].Y < min.Y)
                {
                    min.Y = m_CollisionObject.m_Vertices[i].Y;
                }
            }
            float x = min.X;
            float y = min.Y;
            float width = max.X - min.X;
            float height = max.Y - min.Y;

            m_Wall = new Rectangle((int)x, (int)y, (int)width, (int)height);
            m_WallArea = width * height;
        }

        /// <summary>
        /// Shifts one edge of the polygon by Distance. Right adds to X of vertices 0 and 1, Left
        /// subtracts from X of 3 and 2, Up subtracts from Y of 2 and 1, and Down adds to Y of 0 and
        /// 3. Any other Direction leaves the vertices alone, though the bounds are still rebuilt.
        /// </summary>
        public void Extend(Direction directionOne, int Distance)
        {
            
            //Byte helps remove unessecary if or switch statements
            byte directionNum = 0;
            Vector2 VectorX = new Vector2(Distance, 0);
            Vector2 VectorY = new Vector2(0, Distance);

            switch (directionOne)
            {
                case Direction.Right:
                    m_CollisionObject.m_Vertices[directionNum] += VectorX;
                    m_CollisionObject.m_Vertices[directionNum + 1] += VectorX;
                    break;
                case Direction.Left:
                    m_CollisionObject.m_Vertices[directionNum + 3] += -VectorX;
                    m_CollisionObject.m_Vertices[directionNum + 2] += -VectorX;
                    break;
                case Direction.Up:
                    m_CollisionObject.m_Vertices[directionNum + 2] += -VectorY;
                    m_CollisionObject.m_Vertices[directionNum + 1] += -VectorY;
                    break;
                case Direction.Down:
                    m_CollisionObject.m_Vertices[directionNum] += VectorY;
                    m_CollisionObject.m_Vertices[directionNum + 3] += VectorY;
                    break;
            }
                UpdateBoundingBox();
        }

        /// <summary>
        /// Draws in two passes: first the caps and middle span, then the halves around the centre.
        /// Small layer-depth offsets keep overlapping pieces in a fixed order.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, DebugDisplay Debug)
        {
            // A wall with Right in either direction gets an Extra-wide cap at each end and a
            // middle between them. With X 100, width 50 and Extra 4, the caps cover 100 to 104 and
            // 146 to 150, and the middle starts at 104 with width 42.
            if (m_DirectionOne == Direction.Right || m_DirectionTwo == Direction.Right)
            {
                Rectangle StartBox = new Rectangle(m_Wall.X, m_Wall.Y, Extra, m_Wall.Height);
                Rectangle EndBox = new Rectangle(m_Wall.X + m_Wall.Width - Extra, m_Wall.Y, Extra, m_Wall.Height);
                //Cut the End Start tiles out because they need to loop
                spriteBatch.Draw(m_Sprite, StartBox, m_Sprite.Bounds, Color.WhiteSmoke, 0, Vector2.Zero, SpriteEffects.None, .8f - .0001f);
                spriteBatch.Draw(m_Sprite, EndBox, m_Sprite.Bounds, Color.WhiteSmoke, 0, Vector2.Zero, SpriteEffects.None, .8f - .0002f);

                Rectangle Center = new Rectangle(m_Wall.X + Extra, m_Wall.Y, m_Wall.Width - Extra * 2, m_Wall.Height);
                spriteBatch.Draw(m_Sprite, Center, m_Sprite.Bounds, Color.WhiteSmoke, 0, Vector2.Zero, SpriteEffects.None, .8f);
            }
           

           // The same layout runs along Y when direction one is Up or direction two is Down, with
           // caps Extra pixels tall.
           if (m_DirectionOne == Direction.Up || m_DirectionTwo == Direction.Down)
           {
               Rectangle StartBox = new Rectangle(m_Wall.X, m_Wall.Y, m_Wall.Width, Extra);
               Rectangle EndBox = new Rectangle(m_Wall.X, m_Wall.Y + m_Wall.Height - Extra, m_Wall.Width, Extra);
               //Cut the End Start tiles out because they need to loop
               spriteBatch.Draw(m_Sprite, StartBox, m_Sprite.Bounds, Color.WhiteSmoke, 0, Vector2.Zero, SpriteEffects.None, .8f - .0003f);
               spriteBatch.Draw(m_Sprite, EndBox, m_Sprite.Bounds, Color.WhiteSmoke, 0, Vector2.Zero, SpriteEffects.None, .8f - .004f);

               Rectangle Center = new Rectangle(m_Wall.X, m_Wall.Y + Extra, m_Wall.Width, m_Wall.Height - Extra * 2);
               spriteBatch.Draw(m_Sprite, Center, m_Sprite.Bounds, Color.WhiteSmoke, 0, Vector2.Zero, SpriteEffects.None, .8f + .0010f);
           }

           // m_Wall is narrowed by Extra at each end so the halves below use the inner width or
           // height. The blocks at the end undo this under the same conditions, so m_Wall leaves
           // Draw as it came in.
           if (m_DirectionOne == Direction.Right || m_DirectionTwo == Direction.Right)
           {
               m_Wall.X += Extra;
               m_Wall.Width -= Extra * 2;
           }
           if (m_DirectionOne == Direction.Up || m_DirectionTwo == Direction.Down)
           {
               m_Wall.Y += Extra;
               m_Wall.Height -= Extra * 2;
           }
           
            // Each half size is measured from the fixed centre to vertex 2, 3 or 1, minus one cap
            // width.
            float upHeight = m_CenterPosition.Y - m_CollisionObject.m_Vertices[2].Y   - Extra;
            float downHeight = m_CollisionObject.m_Vertices[3].Y - m_CenterPosition.Y    - Extra;
            
            float rightWidth = m_CenterPosition.X - m_CollisionObject.m_Vertices[2].X    - Extra;
            float leftWidth = m_CollisionObject.m_Vertices[1].X - m_CenterPosition.X     - Extra;

           // Only m_DirectionOne chooses the halves. Up draws them above and below the centre, and
           // Right draws them on either side. Each half is shortened by another Extra.
           if (m_DirectionOne == Direction.Up)
           {
               Rectangle upDest = new Rectangle((int)m_CenterPosition.X - m_Wall.Width / 2, (int)m_CenterPosition.Y - (int)upHeight , m_Wall.Width , (int)upHeight  - Extra);
               Rectangle downDest = new Rectangle((int)m_CenterPosition.X - m_Wall.Width / 2, (int)m_CenterPosition.Y + Extra ,m_Wall.Width, (int)downHeight  - Extra);
               spriteBatch.Draw(m_Sprite, upDest, m_Sprite.Bounds, Color.Red, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
               spriteBatch.Draw(m_Sprite, downDest, m_Sprite.Bounds, Color.Blue, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
           }
            else if (m_DirectionOne == Direction.Right)
           {
               Rectangle RDest = new Rectangle((int)m_CenterPosition.X - (int)rightWidth, (int)m_CenterPosition.Y -  m_Wall.Height /2 , (int)rightWidth - Extra, m_Wall.Height );
               Rectangle LDest = new Rectangle((int)m_CenterPosition.X + Extra, (int)m_CenterPosition.Y - m_Wall.Height / 2, (int)leftWidth - Extra, m_Wall.Height);
               spriteBatch.Draw(m_Sprite, RDest, m_Sprite.Bounds, Color.Green, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
               spriteBatch.Draw(m_Sprite, LDest, m_Sprite.Bounds, Color.Yellow, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
           }

           if (m_DirectionOne == Direction.Right || m_DirectionTwo == Direction.Right)
           {
               m_Wall.X -= Extra;
               m_Wall.Width += Extra * 2;
           }
           if (m_DirectionOne == Direction.Up || m_DirectionTwo == Direction.Down)
           {
               m_Wall.Y -= Extra;
               m_Wall.Height += Extra * 2;
           }
        }
  
  
     }

}
