/*
 * Keeps a moving sprite's position in step with a rectangular collision polygon. The constructor
 * builds that polygon from the starting rectangle under a collision group. Each Update steps the
 * position by velocity times direction, sets every vertex to its unmoved counterpart offset by the
 * new position, and refits the axis-aligned bounding rectangle around the vertices. Draw then
 * renders the sprite at the position, using that rectangle's size.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Balls
{
    public class Ball
    {
        public CollisionObject m_CollisionObject;
        public Vector2 m_Position;
        public Vector2 m_Velocity;
        public Vector2 m_Direction;
        public Rectangle m_BoundingRect;
        public Texture2D m_Sprite;
        public Color m_Color;
        public bool m_Active;

        public Ball(Vector2 Position, Vector2 InitialVelocity, Vector2 InitialDireciton, Rectangle Start, Texture2D Sprite, Color color, int CollisionGroup)
        {
            m_Position = Position;
            m_Velocity = InitialVelocity;
            m_Direction = InitialDireciton;
            m_BoundingRect = Start;
            m_Color = color;

            m_Sprite = Sprite;
            m_Active = true;

            // The corners go top-left, bottom-left, bottom-right, top-right, so the polygon walks
            // the rectangle's edges in order.
            List<Vector2> verts = new List<Vector2>();
            verts.Add(new Vector2(Start.X, Start.Y));
            verts.Add(new Vector2(Start.X, Start.Y + Start.Height));
            verts.Add(new Vector2(Start.X + Start.Width, Start.Y + Start.Height));
            verts.Add(new Vector2(Start.X + Start.Width, Start.Y));
            m_CollisionObject = new CollisionObject(verts, CollisionGroup);
            UpdateBoundingBox();
        }

        public void Update()
        {
            // Velocity and direction multiply component by component: velocity (3,3) with
            // direction (0.5,-1) gives a step of (1.5,-3).
            Move(m_Velocity * m_Direction);
            UpdateBoundingBox();
        }

        public void Move(Vector2 mov)
        {
            // The step is truncated toward zero before moving, so (1.5,-3) moves by (1,-3), and
            // any component smaller than 1 in size moves nothing.
            Move((int)mov.X, (int)mov.Y);
        }
        virtual public void Move(float x, float y)
        {
            m_Position.X += x;
            m_Position.Y += y;
            // Each vertex is set to its unmoved counterpart plus the full position, not shifted by
            // the step, so it depends only on the current position.
            for (int i = 0; i < m_CollisionObject.m_Vertices.Count; i++)
            {
                m_CollisionObject.m_Vertices[i] = new Vector2(
                    m_CollisionObject.m_RotatedUnmovedVertices[i].X + m_Position.X,
                    m_CollisionObject.m_RotatedUnmovedVertices[i].Y + m_Position.Y
                    );
            }
            UpdateBoundingBox();
        }

        public void UpdateBoundingBox()
        {
            Vector2 tl = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 br = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < m_CollisionObject.m_Vertices.Count; i++)
            {
                if (m_CollisionObject.m_Vertices[i].X > br.X) br.X = m_CollisionObject.m_Vertices[i].X;
                if (m_CollisionObject.m_Vertices[i].Y > br.Y) br.Y = m_CollisionObject.m_Vertices[i].Y;
                if (m_CollisionObject.m_Vertices[i].X < tl.X) tl.X = m_CollisionObject.m_Vertices[i].X;
                if (m_CollisionObject.m_Vertices[i].Y < tl.Y) tl.Y = m_CollisionObject.m_Vertices[i].Y;
            }
            float x1 = tl.X;
            float y1 = tl.Y;
            // Width and height are truncated with the corner: vertices spanning x 10 to 26.5 give
            // x 10 and width 16.
            float w = (br.X - tl.X);
            float h = (br.Y - tl.Y);
            m_BoundingRect = new Rectangle((int)x1, (int)y1, (int)w, (int)h);
        }

        public void Draw(SpriteBatch spriteBatch, DebugDisplay Debug)
        {
            // The whole texture is stretched from the position to the bounding rectangle's size,
            // at layer depth 0.7.
            spriteBatch.Draw(m_Sprite, new Rectangle((int)m_Position.X, (int)m_Position.Y, m_BoundingRect.Width, m_BoundingRect.Height), new Rectangle(0, 0, m_Sprite.Bounds.Width, m_Sprite.Bounds.Height), m_Color, 0, Vector2.Zero, SpriteEffects.None, .7f);

        }
    }
}
