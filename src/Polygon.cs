using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Balls
{
    public class Polygon
    {
        public static List<Vector2> CreateRect(int width, int height)
        {
            List<Vector2> vertices = new List<Vector2>();
            vertices.Clear();
            // Integer division is used, so for odd sizes the rectangle is one unit narrower than
            // requested (width 5 spans -2 to 2).
            vertices.Add(new Vector2(-width / 2, -height / 2));
            vertices.Add(new Vector2(width / 2, -height / 2));
            vertices.Add(new Vector2(width / 2, height / 2));
            vertices.Add(new Vector2(-width / 2, height / 2));
            return vertices;
        }
        /// <summary>
        /// Separating axis test that also sweeps A by velocity. Intersect means the shapes overlap
        /// now, and WillIntersect means they overlap after the move. The MTV is set only if
        /// WillIntersect.
        /// </summary>
        public static PolygonCollisionResult TestObjectCollision(CollisionObject ObjectA, CollisionObject ObjectB, Vector2 velocity)
        {
            PolygonCollisionResult r = new PolygonCollisionResult();
            r.WillIntersect = true;
            r.Intersect = true;
            int edgeCountA = ObjectA.m_Edges.Count;
            int edgeCountB = ObjectB.m_Edges.Count;
            // Gets smaller on each tested axis, and the smallest value becomes the push-out
            // distance.
            float minimumIntervalDistance = float.PositiveInfinity;
            Vector2 translationAxis = new Vector2();
            Vector2 edge;
            for (int edgeIndex = 0; edgeIndex < edgeCountA + edgeCountB; edgeIndex++)
            {
                if (edgeIndex < edgeCountA)
                {
                    edge = ObjectA.m_Edges[edgeIndex];
                }
                else
                {
                    edge = ObjectB.m_Edges[edgeIndex - edgeCountA];
                }

                // ===== 1. Find if the polygons are currently intersecting =====

                // Find the axis perpendicular to the current edge
                Vector2 axis = new Vector2(-edge.Y, edge.X);
                // Normalising keeps projections comparable across axes. A zero-length edge gives a
                // NaN axis.
                axis.Normalize();

                // Find the projection of the polygon on the current axis
                float minA = 0; float minB = 0; float maxA = 0; float maxB = 0;
                ProjectPolygon(axis, ObjectA, ref minA, ref maxA);
                ProjectPolygon(axis, ObjectB, ref minB, ref maxB);

                // Check if the polygon projections are currentlty intersecting
                if (IntervalDistance(minA, maxA, minB, maxB) > 0)
                    r.Intersect = false;

                // ===== 2. Now find if the polygons *will* intersect =====

                // Project the velocity on the current axis
                float velocityProjection = Vector2.Dot(axis, velocity);

                // Get the projection of polygon A during the movement
                if (velocityProjection < 0)
                {
                    // Widens A's interval in the direction of motion, so the whole swept path is
                    // tested.
                    minA += velocityProjection;
                }
                else
                {
                    maxA += velocityProjection;
                }

                // Do the same test as above for the new projection
                float intervalDistance = IntervalDistance(minA, maxA, minB, maxB);
                if (intervalDistance > 0)
                {
                    r.WillIntersect = false;
                }
                // This exit is safe because one separating axis settles both results.
                if (!r.Intersect && !r.WillIntersect)
                {
                    break;
                }
                // If the polygons are not intersecting and won't intersect, exit the loop

                // Check if the current interval distance is the minimum one. If so store
                // the interval distance and the current distance.
                // This will be used to calculate the minimum translation vector
                intervalDistance = Math.Abs(intervalDistance);
                if (intervalDistance < minimumIntervalDistance)
                {
                    minimumIntervalDistance = intervalDistance;
                    translationAxis = axis;

                    // The axis is flipped to point from B toward A, so the translation pushes A
                    // away from B.
                    Vector2 d = ObjectA.Center - ObjectB.Center;
                    if (Vector2.Dot(d, translationAxis) < 0)
                        translationAxis = -translationAxis;
                }
            }

            // The minimum translation vector
            // can be used to push the polygons appart.
            if (r.WillIntersect)
                r.MinimumTranslationVector = translationAxis * minimumIntervalDistance;

            return r;
        }

        /// <summary>
        /// A positive result is the gap between the intervals, and zero or a negative result means
        /// they overlap. For [0,2] and [3,5] the result is 1.
        /// </summary>
        public static float IntervalDistance(float minA, float maxA, float minB, float maxB)
        {
            if (minA < minB)
            {
                return minB - maxA;
            }
            else
            {
                return minA - maxB;
            }
        }
        /// <summary>
        /// Needs at least one vertex; index 0 seeds min and max before the loop.
        /// </summary>
        public static void ProjectPolygon(Vector2 axis, CollisionObject Testingobject, ref float min, ref float max)
        {
            // To project a point on an axis use the dot product
            float d = Vector2.Dot(axis, Testingobject.m_Vertices[0]);
            min = d;
            max = d;
            for (int i = 0; i < Testingobject.m_Vertices.Count; i++)
            {
                d = Vector2.Dot(Testingobject.m_Vertices[i], axis);
                if (d < min)
                {
                    min = d;
                }
                else
                {
                    if (d > max)
                    {
                        max = d;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the line texture from content on every call, then draws each edge and closes the
        /// shape back to vertex 0.
        /// </summary>
        public static void DrawDebug(List<Vector2> Vertices, SpriteBatch spritebatch, ContentManager Content, Color DrawColor)
        {
            PrimitiveLine Line = new PrimitiveLine(Content.Load<Texture2D>("Sprites//Blank"));
            for (int i = 0; i < Vertices.Count; i++)
            {
                Line.AddVector(Vertices[i]);
                if (i != (Vertices.Count-1))
                {
                    Line.AddVector(Vertices[i + 1]);
                }
                else
                {
                    Line.AddVector(Vertices[0]);
                }
                Line.Colour = DrawColor;
                Line.Render(spritebatch);
                Line.ClearVectors();
            }
        }
        public static void DrawDebug(List<Vector2> Vertices, SpriteBatch spritebatch, Texture2D Sprite, Color DrawColor)
        {
            PrimitiveLine Line = new PrimitiveLine(Sprite);
            for (int i = 0; i < Vertices.Count; i++)
            {
                Line.AddVector(Vertices[i]);
                if (i != (Vertices.Count-1))
                {
                    Line.AddVector(Vertices[i + 1]);
                }
                else
                {
                    Line.AddVector(Vertices[0]);
                }
                Line.Colour = DrawColor;
                Line.Render(spritebatch);
                Line.ClearVectors();
            }
        }
    }
}
