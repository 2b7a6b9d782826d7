/*
 * Tests the rules under play without going through the state manager. It covers polygon collision
 * and rotation in CollisionObject, and a WallManager built directly on an empty field and stepped
 * with Update. Balls and walls are placed by hand, and Grow runs the board until its wall stops.
 * That lets the tests check bouncing, the dropping of spent score points, where wall ends stop,
 * the flood fill, and the ball and life counts each level sets. The last test also turns
 * Guide.IsTrialMode off to see the trial stop after level five.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Balls.Tests
{
    public class RulesTests : EngineTest
    {
        public RulesTests(EngineFixture fixture) : base(fixture)
        {
        }

        static CollisionObject Square(float x, float y, float size)
        {
            // Corners in order from (x, y): down, across, then back up.
            return new CollisionObject(new List<Vector2> { new Vector2(x, y), new Vector2(x, y + size), new Vector2(x + size, y + size), new Vector2(x + size, y) }, 1);
        }

        [Fact]
        public void PolygonsCollideNowOrAfterTheirMove()
        {
            // Squares at x 0 and x 8, each 10 wide, overlap by 2 along x.
            PolygonCollisionResult overlap = Polygon.TestObjectCollision(Square(0, 0, 10), Square(8, 0, 10), Vector2.Zero);
            Assert.True(overlap.Intersect);
            // The push-out moves A away from B by the overlap.
            Assert.Equal(new Vector2(-2, 0), overlap.MinimumTranslationVector);

            // A 5-pixel gap with no movement neither intersects now nor will.
            PolygonCollisionResult apart = Polygon.TestObjectCollision(Square(0, 0, 10), Square(15, 0, 10), Vector2.Zero);
            Assert.False(apart.Intersect || apart.WillIntersect);

            // Moving A by 6 along x closes the 5-pixel gap, so it will intersect after the move
            // though it does not now.
            PolygonCollisionResult moving = Polygon.TestObjectCollision(Square(0, 0, 10), Square(15, 0, 10), new Vector2(6, 0));
            Assert.False(moving.Intersect);
            Assert.True(moving.WillIntersect);
        }

        [Fact]
        public void RotationByZeroTurnsTheVerticesBack()
        {
            CollisionObject square = Square(0, 0, 10);
            // A quarter turn takes vertex 1, (0, 10), to x = -10, checked to three decimal places.
            square.SetRotation(MathHelper.PiOver2);
            Assert.Equal(-10, square.m_RotatedUnmovedVertices[1].X, 3);
            // SetRotation sets the angle rather than adding to it, so at 0 the rotated vertices
            // equal the originals exactly.
            square.SetRotation(0);
            Assert.Equal(0, square.m_Rotation);
            Assert.Equal(square.m_OriginalVertices, square.m_RotatedUnmovedVertices);
        }

        WallManager EmptyBoard()
        {
            Texture2D blank = E.Content.Load<Texture2D>("Sprites//Blank");
            // No balls and no level are set. The 1102 * 520 argument is the same product as the
            // field the flood test's percentages are taken over.
            WallManager board = new WallManager(E, blank, blank, new List<SpriteFont> { E.Content.Load<SpriteFont>("Fonts//Font") }, Color.White, 5, 1102 * 520, blank, E.m_ScreenWidth, E.m_ScreenHeight);
            return board;
        }

        /// <summary>
        /// Runs the board until its growing wall has stopped, and one frame more.
        /// </summary>
        void Grow(WallManager board)
        {
            // The 200-update cap ends the loop even if the wall never stops, so the test fails on
            // its asserts instead of hanging.
            for (int i = 0; i < 200 && board.m_WallExtending; i++)
            {
                board.Update(GameMode.Domination, E, false);
            }
            board.Update(GameMode.Domination, E, false);
        }

        Ball BallAt(float x, float y, Vector2 direction, int group)
        {
            Ball ball = new Ball(new Vector2(x, y), new Vector2(3), direction, new Rectangle(0, 0, 18, 18), E.Content.Load<Texture2D>("Sprites//Ball"), Color.White, group);
            ball.Move(0, 0);
            return ball;
        }

        [Fact]
        public void BallsBounceOffWallsOfAnotherGroupOnly()
        {
            WallManager board = EmptyBoard();
            // Both balls start at x 1165 heading down and right toward the border that begins at x
            // 1191, as the wall-end test shows. Only the group 59639 ball turns back.
            Ball bouncing = BallAt(1165, 300, new Vector2(1, 1), 59639);
            Ball sameGroup = BallAt(1165, 400, new Vector2(1, 1), 0);
            board.Add(bouncing);
            board.Add(sameGroup);
            for (int i = 0; i < 20; i++)
            {
                board.Update(GameMode.Isolation, E, false);
            }
            Assert.Equal(new Vector2(-1, 1), bouncing.m_Direction);
            // Its 18-pixel box ends left of 1191, so it bounced clear of the border, while the
            // group 0 ball kept (1, 1) and crossed it.
            Assert.True(bouncing.m_Position.X < 1191 - 18);
            Assert.Equal(new Vector2(1, 1), sameGroup.m_Direction);
            Assert.True(sameGroup.m_Position.X > 1191);
        }

        [Fact]
        public void SpentScorePointsAreDropped()
        {
            WallManager board = EmptyBoard();
            board.m_PointSystem.Add(new Vector2(640, 300), 10);
            // Fifty updates are enough for the point to run its course and leave m_Points.
            for (int i = 0; i < 50; i++)
            {
                board.Update(GameMode.Domination, E, false);
            }
            Assert.Empty(board.m_PointSystem.m_Points);
        }

        [Fact]
        public void WallEndStopsFlushOnTheWallItMeets()
        {
            WallManager board = EmptyBoard();
            Texture2D blank = E.Content.Load<Texture2D>("Sprites//Blank");
            // A wall 6 wide and 18 high at y 300 that grows left and right.
            Wall wall = new Wall(new Rectangle(600, 300, 6, 18), Direction.Left, Direction.Right, 7, blank, blank, Color.Red, true, true, 9);
            Assert.True(board.Add(wall));
            // A second wall is refused while the first is still growing.
            Assert.False(board.Add(new Wall(new Rectangle(300, 500, 6, 18), Direction.Left, Direction.Right, 7, blank, blank, Color.Red, true, true, 10)));
            Grow(board);
            Assert.True(wall.m_LockedOne && wall.m_LockedTwo);
            // Each end overlaps the border it met by Wall.Extra, so no gap is left at the joint.
            Assert.Equal(89 - Wall.Extra, wall.m_Wall.Left);
            Assert.Equal(1191 + Wall.Extra, wall.m_Wall.Right);
            // The height stays the 18 pixels it started with, 300 to 318.
            Assert.Equal((300, 318), (wall.m_Wall.Top, wall.m_Wall.Bottom));
        }

        [Fact]
        public void FloodFillsOnlyTheSideWithoutABall()
        {
            WallManager board = EmptyBoard();
            Texture2D blank = E.Content.Load<Texture2D>("Sprites//Blank");
            // The ball lies right of the vertical wall at x 291, which grows up and down from y
            // 400.
            board.Add(BallAt(1000, 300, Vector2.Zero, 59639));
            board.Add(new Wall(new Rectangle(291, 400, 18, 6), Direction.Up, Direction.Down, 7, blank, blank, Color.Blue, true, true, 9));
            Grow(board);
            // Left of the wall, 202 x 520, and the wall itself, 18 x 520, over the 1102 x 520 field.
            Assert.InRange(board.m_FilledPercent, 19.5f, 20.5f);
            // The score is the filled percent cut to a whole number, 19 for about 19.96.
            Assert.Equal((int)board.m_FilledPercent, board.m_Score);

            // With a ball on each side nothing but the wall is filled: 18 x 520 over 1102 x 520 is
            // about 1.63%, and no empty block is left pending.
            WallManager split = EmptyBoard();
            split.Add(BallAt(100, 300, Vector2.Zero, 59639));
            split.Add(BallAt(1000, 300, Vector2.Zero, 59639));
            split.Add(new Wall(new Rectangle(291, 400, 18, 6), Direction.Up, Direction.Down, 7, blank, blank, Color.Blue, true, true, 9));
            Grow(split);
            Assert.Empty(split.m_EmptyBlocks);
            Assert.InRange(split.m_FilledPercent, 1.5f, 2.0f);
        }

        [Fact]
        public void LevelsHaveMoreBallsAndTheTrialStopsAfterLevelFive()
        {
            WallManager board = EmptyBoard();
            LevelManager levels = new LevelManager(E.m_ScreenWidth, E.m_ScreenHeight, E.Content.Load<Texture2D>("Sprites//Ball"));
            // Balls for level indices 0 to 6. Each level gives one more life than it has balls.
            int[] balls = { 1, 1, 2, 2, 3, 3, 4 };
            for (int level = 0; level < balls.Length; level++)
            {
                levels.SetLevel(board, level);
                Assert.Equal(balls[level], board.m_Balls.Count);
                Assert.Equal(balls[level] + 1, board.m_LivesLeft);
            }

            // From level 4, the advance to 5 returns false and the next returns true, the trial's
            // stop, though m_CurrentLevel still moves to 6. With the trial ended, the step from 6
            // to 7 returns false.
            levels.SetLevel(board, 4);
            Assert.False(levels.AdvanceLevel(board, E));
            Assert.True(levels.AdvanceLevel(board, E));
            Assert.Equal(6, levels.m_CurrentLevel);
            Guide.IsTrialMode = false;
            Assert.False(levels.AdvanceLevel(board, E));
            Assert.Equal(7, levels.m_CurrentLevel);
        }
    }
}
