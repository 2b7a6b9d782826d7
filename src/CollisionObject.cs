/*
 * Holds a collision polygon as three vertex lists and a list of edge vectors. The constructor
 * keeps the given points as the working vertices, plus two separate copies: an unrotated source
 * and a rotated output. SetRotation rebuilds the rotated list from the source. Center, BuildEdges
 * and Draw read the working list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Balls
{
    public class CollisionObject
    {

        public List<Vector2> m_OriginalVertices;
        public List<Vector2> m_RotatedUnmovedVertices;
        public List<Vector2> m_Vertices;
        public List<Vector2> m_Edges;
        public int m_CollisionGroup;
        public float m_Rotation;

        /// <summary>
        /// m_Vertices keeps the caller's list object itself, so later changes to that list show up
        /// here; the other two lists are independent copies.
        /// </summary>
        public CollisionObject(List<Vector2> Verticies, int CollisionGroup)
        {
            m_Rotation = 0;
            m_CollisionGroup = CollisionGroup;
            m_Edges = new List<Vector2>();
            List<Vector2> copy1 = new List<Vector2>();
            List<Vector2> copy2 = new List<Vector2>();
            m_OriginalVertices = new List<Vector2>();
            copy1.AddRange(Verticies);
            copy2.AddRange(Verticies);
            m_OriginalVertices = copy1;
            m_RotatedUnmovedVertices = copy2;
            m_Vertices = Verticies;
            BuildEdges();
        }

        public void Draw(SpriteBatch spriteBatch, ContentManager Content, Color color)
        {
            Polygon.DrawDebug(m_Vertices, spriteBatch, Content, color);
        }

        /// <summary>
        /// Rotates each original vertex about the origin (0,0), not about Center, by the angle in
        /// radians, and stores the result in m_RotatedUnmovedVertices; m_Vertices and m_Edges are
        /// left as they are. Because each call starts from the originals, calls don't add up: (1,0)
        /// at π/2 gives about (0,1) whatever the previous angle was.
        /// </summary>
        public void SetRotation(float rotation)
        {
            // A rotation of 0 on an unrotated object returns early; the rotated vertices are then
            // the original ones already.
            if (rotation != 0 || m_Rotation != 0)
            {
                m_Rotation = rotation;
                List<Vector2> rotated = new List<Vector2>();
                for (int i = 0; i < m_OriginalVertices.Count; i++)
                {
                    rotated.Add(new Vector2(m_OriginalVertices[i].X, m_OriginalVertices[i].Y));

                    float rotatedX = (float)((Math.Cos(m_Rotation) * (rotated[i].X - 0)) - (Math.Sin(m_Rotation) * (rotated[i].Y - 0)) + 0);
                    float rotatedY = (float)((Math.Sin(m_Rotation) * (rotated[i].X - 0)) + (Math.Cos(m_Rotation) * (rotated[i].Y - 0)) + 0);

                    rotated[i] = new Vector2(rotatedX, rotatedY);
                }
                m_RotatedUnmovedVertices = rotated;
            }
        }

        /// <summary>
        /// Plain mean of the working vertices; with none, both sums and the count are zero and the
        /// result is NaN.
        /// </summary>
        public Vector2 Center
        {
            get
            {
                float x = 0;
                float y = 0;
                for (int i = 0; i < m_Vertices.Count; i++)
                {
                    x += m_Vertices[i].X;
                    y += m_Vertices[i].Y;
                }

                return new Vector2(x / m_Vertices.Count, y / m_Vertices.Count);
            }
        }

        /// <summary>
        /// Edge i runs from vertex i to vertex i+1, and the last edge wraps back to vertex 0: the
        /// square (0,0),(1,0),(1,1),(0,1) gives (1,0),(0,1),(-1,0),(0,-1). The list is cleared
        /// first so repeated calls don't append.
        /// </summary>
        public void BuildEdges()
        {
            m_Edges.Clear();

            Vector2 p1;
            Vector2 p2;
            for (int i = 0; i < m_Vertices.Count; i++)
            {
                p1 = m_Vertices[i];
                if (i + 1 >= m_Vertices.Count)
                {
                    p2 = m_Vertices[0];
                }
                else
                {
                    p2 = m_Vertices[i + 1];
                }

                Vector2 edge = p2 - p1;
                m_Edges.Add(edge);
            }
        }

    }
}
