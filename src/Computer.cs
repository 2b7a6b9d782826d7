/*
 * Declares shared direction and game-mode enums plus a struct carrying polygon collision test
 * results.
 */
using Microsoft.Xna.Framework;
namespace Balls{ 
	public enum Direction{Left=0,Right=1,Down=2,Up=3,Horizontal=4,Verticle=5,NULL=666};
	public enum GameMode{Domination=0,Isolation=1};
	public struct PolygonCollisionResult
	{
		public bool WillIntersect;
		public bool Intersect;
		public Vector2 MinimumTranslationVector;
	}
}
