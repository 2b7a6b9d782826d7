/*
 * Runs the playing field of a wall-building ball game: boundary walls, player-placed walls that
 * grow from a centre in two opposite halves, bouncing balls, and the regions sealed off once a
 * wall finishes. Each frame, Update calls CheckAllCollision. That pass stops growing halves
 * against other walls and bounces balls off walls, costing a life when a ball touches a
 * still-growing wall on the side of a half that has not locked. When both halves of a wall stop,
 * FillEmptyBlocks floods each side through FloodArea and keeps only the sides no ball touches;
 * GenerateEmptyTexture then renders those blocks to count their pixels and keep a texture for
 * Draw. Add refuses new walls while m_WallExtending is set, and Update turns the filled pixel
 * count and finished wall areas into the fill percentage, score and level-end flags.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Balls {
    /// <summary>
    /// Clear and Reset replace the public lists with new ones rather than emptying them, so a
    /// caller holding an old list reference keeps the stale list.
    /// </summary>
    public class WallManager {
        /// <summary>
        /// Walls in insertion order; after construction or Reset the first four are the boundaries.
        /// </summary>
        public List<Wall> m_Walls;
        public List<Ball> m_Balls;
        /// <summary>
        /// Blocks of every kept fill; Add refuses a directional wall that overlaps or sits flush
        /// against any of them.
        /// </summary>
        public List<EmptyBlock> m_EmptyBlocks;
        /// <summary>
        /// One rendered texture and its top-left position per kept fill, drawn semi-transparent by
        /// Draw; Clear disposes each texture before dropping the list.
        /// </summary>
        List<emptyDrawPack> m_EmptyTextures;
        public Texture2D m_EmptyBlockTexture;
        public Texture2D m_WallTexture;
        public Texture2D m_BoundriesTexture;
        public Color m_EmptyBlockColor;
        public PointSystem m_PointSystem;
        /// <summary>
        /// m_LivesLeft drops by one and m_Score by ten for each half a ball cuts; Update sets
        /// m_Dead once lives reach zero or below.
        /// </summary>
        public int m_LivesLeft, m_Score;
        /// <summary>
        /// Scratch lists, one per side of the finished wall. FloodArea appends the blocks it sweeps
        /// to the list for its initial direction and also treats them as obstacles, so a region is
        /// not swept twice. FillEmptyBlocks reads them and then replaces them with empty lists, so
        /// they are empty when each fill starts.
        /// </summary>
        private List<EmptyBlock> m_UpBlocks, m_LeftBlocks, m_RightBlocks, m_DownBlocks;
        /// <summary>
        /// Set by Add when the added wall has a growing half, and cleared when both halves of a
        /// wall stop; while set, Add refuses every wall, boundaries included.
        /// </summary>
        public bool m_WallExtending;
        /// <summary>
        /// Previous frame's m_WallExtending, so Update plays the end-of-expansion sound only on the
        /// frame the flag falls.
        /// </summary>
        bool LastFramWallExtending=false;
        /// <summary>
        /// Pixel count of all kept fills, summed from GenerateEmptyTexture; wall areas are added to
        /// it only when Update computes the percentage.
        /// </summary>
        float m_FilledArea=0;
        public float m_FilledPercent=0;
        /// <summary>
        /// Denominator of the fill percentage; a zero value makes the float division give infinity
        /// or NaN.
        /// </summary>
        float m_GameWindowArea;
        /// <summary>
        /// Number of distinct balls found alone on a side of a wall locked at both ends; Isolation
        /// mode ends when it reaches the ball count.
        /// </summary>
        public int m_BallsIsolated = 0;
        /// <summary>
        /// Balls already counted as isolated, compared by reference so a ball counts once; they
        /// also remain in m_Balls.
        /// </summary>
        public List<Ball> m_IsolatedBalls;
        /// <summary>
        /// Level-won flag, set by Update once the mode's goal is met and cleared only by Reset or
        /// Clear.
        /// </summary>
        public bool m_DrawingLevelEnd=false;
        /// <summary>
        /// Previous value of m_DrawingLevelEnd, read in both Domination and Isolation so the won
        /// sound plays once on the rising edge.
        /// </summary>
        bool WonDomLastFrame = false;
        bool WonIsoLastFrame = false;
        /// <summary>
        /// Previous value of m_Dead, so the lost sound plays only on the frame death begins.
        /// </summary>
        bool DeadLastFrame = false;
        public bool m_Dead=false;
        Random rand = new Random();
        /// <summary>
        /// Starts with empty lists and zeroed counters, then adds the four boundary walls.
        /// m_WallExtending is cleared before GenerateBoundries because Add refuses every wall while
        /// it is set.
        /// </summary>
        public WallManager(Engine GameEngine, Texture2D EmptyBlockTexture, Texture2D WallTexture,List<SpriteFont> ScoreFonts, Color emptyBlockColor,int StartLives,int GameWindowArea,Texture2D boundriesTexture, int ScreenWidth,int ScreenHeight) {
            m_Walls = new List<Wall>();
            m_Balls = new List<Ball>();
            m_IsolatedBalls = new List<Ball>();
            m_EmptyBlocks = new List<EmptyBlock>();
            m_PointSystem = new PointSystem(ScoreFonts);
            this.m_EmptyBlockTexture = EmptyBlockTexture;
            this.m_WallTexture = WallTexture;
            this.m_EmptyBlockColor = emptyBlockColor;
            this.m_LivesLeft = StartLives;
            m_GameWindowArea = GameWindowArea;
            m_BoundriesTexture = boundriesTexture;
            m_WallExtending = false;
            this.m_Score = 0;
            this.m_FilledPercent = 0;
            m_FilledArea = 0;
            m_EmptyTextures = new List<emptyDrawPack>();
            m_BallsIsolated = 0;
            
            m_UpBlocks = new List<EmptyBlock>();
            m_LeftBlocks = new List<EmptyBlock>();
            m_RightBlocks = new List<EmptyBlock>();
            m_DownBlocks = new List<EmptyBlock>();
            this.GenerateBoundries(ScreenWidth, ScreenHeight, 0.07f);
            LastFramWallExtending = false;
            m_DrawingLevelEnd = false;
            WonDomLastFrame = false;
            DeadLastFrame = false;
            WonIsoLastFrame = false;
            m_Dead = false;
        }
        /// <summary>
        /// Adds four Direction.NULL walls in the order top, bottom, right, left; Direction.NULL
        /// lets them past Add's overlap tests, so they may overlap one another. Sides are 7% of the
        /// screen width wide, and top and bottom are 7% plus 7.5% of the screen height tall: a
        /// 1000-pixel height gives 70 + 75 = 145, and an 800-pixel width gives 56. The bottom and
        /// right walls use 2000 for their far size, so they reach past the screen edge.
        /// </summary>
        public void GenerateBoundries(int ScreenWidth,int ScreenHeight,float zoneper) {
            int LeftRightWidth = (int)(ScreenWidth * 0.07f);
            int UpDownWidth = (int)(ScreenHeight * 0.07f);
            float LowerPer = 0.075f;
            UpDownWidth += (int)(ScreenHeight * LowerPer);
            Color BoundriesColor = Color.Black;
            this.Add(new Wall(new Rectangle(0, 0, ScreenWidth, UpDownWidth),Direction.NULL,Direction.NULL,0,m_BoundriesTexture,m_BoundriesTexture,BoundriesColor,false, false, 0));
            this.Add(new Wall(new Rectangle(0, ScreenHeight - UpDownWidth, 2000, 2000), Direction.NULL, Direction.NULL, 0, m_BoundriesTexture, m_BoundriesTexture, BoundriesColor, false, false, 0));
            this.Add(new Wall(new Rectangle(ScreenWidth - LeftRightWidth, 0, 2000, ScreenHeight), Direction.NULL, Direction.NULL, 0, m_BoundriesTexture, m_BoundriesTexture, BoundriesColor, false, false, 0));
            this.Add(new Wall(new Rectangle(0, 0, LeftRightWidth, ScreenHeight), Direction.NULL, Direction.NULL, 0, m_BoundriesTexture, m_BoundriesTexture, BoundriesColor, false, false, 0));
        }
        /// <summary>
        /// Clears the field and rebuilds the boundaries; lives, score and m_Dead are not touched,
        /// so they carry over into the new level.
        /// </summary>
        public void Reset(int ScreenWidth,int ScreenHeight){
            m_DrawingLevelEnd = false;
            Clear();
            GenerateBoundries(ScreenWidth,ScreenHeight,0.1f);
        }
        /// <summary>
        /// Disposes the fill textures first, because the list is replaced next and the textures
        /// would otherwise be dropped undisposed. The boundaries are dropped with every other wall,
        /// so Clear alone leaves no boundary walls until Reset adds them back.
        /// </summary>
        public void Clear() {
            for (int i = 0; i < m_EmptyTextures.Count; i++) { m_EmptyTextures[i].EmptyTexture.Dispose(); }
            m_EmptyTextures = new List<emptyDrawPack>();
            m_Walls = new List<Wall>();
            m_Balls = new List<Ball>();
            m_IsolatedBalls=new List<Ball>();
            m_EmptyBlocks = new List<EmptyBlock>();
            m_WallExtending = false;
            m_FilledPercent = 0;
            m_FilledArea = 0;
            m_BallsIsolated = 0;
            m_DrawingLevelEnd = false;
            WonDomLastFrame = false;
            WonIsoLastFrame = false;
            DeadLastFrame = false;
        }
        /// <summary>
        /// Used by Update for walls whose m_Active has gone false.
        /// </summary>
        public void Remove(Wall wall) {
            m_Walls.Remove(wall);
        }
        public void Add(Ball ball) {
            m_Balls.Add(ball);
        }
        /// <summary>
        /// Returns false without adding when a wall is already growing, or when a wall with both
        /// directions set overlaps, or sits flush against, an existing wall or filled block. Walls
        /// with a Direction.NULL direction skip the overlap tests. Adding a wall with either half
        /// growing sets m_WallExtending, which holds until both halves stop.
        /// </summary>
        public bool Add(Wall wall) {
            if (m_WallExtending)
            {
                return false;
            }
            // Grow the rectangle by one pixel first, because Rectangle.Intersects treats
            // edge-touching rectangles as apart; a new wall laid flush against another wall or a
            // filled block is then refused. The size is restored below before the wall is
            // stored.
            wall.m_Wall.Width += 1;
            wall.m_Wall.Height += 1;
            bool CanAdd = true;
            // Only walls with two real directions are tested; the loops keep going after a hit, so
            // the result is just whether any overlap was found.
            if (wall.m_DirectionOne != Direction.NULL && wall.m_DirectionTwo != Direction.NULL)
            {
                for (int i = 0; i < m_Walls.Count; i++)
                {
                    if (m_Walls[i].m_Wall.Intersects(wall.m_Wall))
                    {
                        CanAdd = false;
                    }
                }
                for (int i = 0; i < m_EmptyBlocks.Count; i++)
                {
                    if (m_EmptyBlocks[i].m_Block.Intersects(wall.m_Wall))
                    {
                        CanAdd = false;
                    }
                }
            }
            if (CanAdd) {
                if (wall.m_ExtendingOne || wall.m_ExtendingTwo)
                {
                    m_WallExtending = true;
                }
                wall.m_Wall.Width -= 1;
                wall.m_Wall.Height -= 1;
                m_Walls.Add(wall);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Bounces a ball off a wall, then checks whether the ball cut a growing half of that wall.
        /// The bounce sound plays only when PlayBounceSound is true; the wall-destroyed sound always
        /// plays.
        /// </summary>
        void CheckWallBallCollision(Wall wall, Ball ball,Engine GameEngine,bool PlayBounceSound) {
            // A wall and a ball that share a collision group never interact.
            if (wall.m_CollisionObject.m_CollisionGroup == ball.m_CollisionObject.m_CollisionGroup)
                return;

            Vector2 mvt = Vector2.Zero;
            PolygonCollisionResult r;

            // Tests the shapes where they stand, with no velocity; on overlap the minimum
            // translation vector gives the push needed to separate them.
            r = Polygon.TestObjectCollision(wall.m_CollisionObject, ball.m_CollisionObject, Vector2.Zero);
            if (r.Intersect == true) {
                
                mvt = r.MinimumTranslationVector;
                bool WallCollisionCreated=true;
                // Side hit: the test passes when some wall vertex has an X between ball vertices 0
                // and 1 on one side and 2 and 3 on the other, as a tall wall's edge does when the
                // ball overlaps it from the side. Only the first such vertex counts.
                for (int i = 0; i <wall.m_CollisionObject.m_Vertices.Count; i++) {
                    if (ball.m_CollisionObject.m_Vertices[3].X >= wall.m_CollisionObject.m_Vertices[i].X
                        && ball.m_CollisionObject.m_Vertices[2].X >= wall.m_CollisionObject.m_Vertices[i].X
                        && ball.m_CollisionObject.m_Vertices[0].X < wall.m_CollisionObject.m_Vertices[i].X
                        && ball.m_CollisionObject.m_Vertices[1].X< wall.m_CollisionObject.m_Vertices[i].X)
                    {
                        ball.m_Direction.X *= -1;
                        float SendQuant = mvt.X;
                        // The ball is pushed out by the translation plus one extra pixel away from
                        // zero, so it ends clear of the wall. An X translation of 3.2 moves the
                        // ball 4.2 left, one of -3.2 moves it 4.2 right, and zero leaves it in
                        // place.
                        if (SendQuant > 0) { SendQuant++; } if (SendQuant < 0) { SendQuant--; }
                        ball.m_Position.X -= SendQuant;
                        if(PlayBounceSound)
                        GameEngine.m_SoundSystem.PlayBallBounce();
                        WallCollisionCreated = false;
                        break;
                    }
                }
                // The vertical test runs only when no side hit was found, so each contact flips at
                // most one direction.
                if (WallCollisionCreated)
                {
                    // Floor or ceiling hit: a wall vertex has a Y between ball vertices 0 and 3
                    // above and 1 and 2 below, as a wide wall's edge does when the ball overlaps
                    // it from above or below.
                    for (int i = 0; i < wall.m_CollisionObject.m_Vertices.Count; i++)
                    {
                        if (ball.m_CollisionObject.m_Vertices[1].Y >= wall.m_CollisionObject.m_Vertices[i].Y
                        && ball.m_CollisionObject.m_Vertices[2].Y >= wall.m_CollisionObject.m_Vertices[i].Y
                        && ball.m_CollisionObject.m_Vertices[0].Y < wall.m_CollisionObject.m_Vertices[i].Y
                        && ball.m_CollisionObject.m_Vertices[3].Y< wall.m_CollisionObject.m_Vertices[i].Y)
                        {
                            ball.m_Direction.Y *= -1;
                            float SendQuant = mvt.Y;
                            if (SendQuant > 0) { SendQuant++; } if (SendQuant < 0) { SendQuant--; }
                            ball.m_Position.Y -= SendQuant;
                            if(PlayBounceSound)
                            GameEngine.m_SoundSystem.PlayBallBounce();
                            WallCollisionCreated = false;
                            break;
                        }
                    }
                }
                // The cut check runs on every contact, whether or not a bounce happened. The
                // ball's position plus its bounding size is compared with the wall's centre to
                // pick which half was struck.
                int wallRemovalPoints=10;                
                Vector2 BallTransformedPosition = new Vector2(ball.m_Position.X + ball.m_BoundingRect.Width, ball.m_Position.Y + ball.m_BoundingRect.Height);
                // Only a wall with a growing half can be cut, and a half that has locked is
                // immune. For a horizontal wall (DirectionOne Left), a ball left of centre cuts
                // half one and one right of centre cuts half two. For a vertical wall, above cuts
                // half one and below cuts half two. A ball exactly on the centre cuts neither.
                if (wall.m_ExtendingOne || wall.m_ExtendingTwo)
                {
                    if (wall.m_DirectionOne == Direction.Left)
                    {
                        // Cutting a half costs a life and ten points, stops that half and marks it
                        // inactive. Vertices 2 and 3 are the left end, the ones
                        // CheckTwoWallCollision snaps for a Left stop, so moving them to the
                        // centre X drops the cut half from the collision shape.
                        if (BallTransformedPosition.X < wall.m_CenterPosition.X && !wall.m_LockedOne)
                        {
                            GameEngine.m_SoundSystem.PlayWallDestroyed();
                            m_LivesLeft -= 1;
                            m_Score -= wallRemovalPoints;
                            wall.m_ExtendingOne = false;
                            wall.m_ActiveOne = false;
                            wall.m_CollisionObject.m_Vertices[2] = new Vector2(wall.m_CenterPosition.X, wall.m_CollisionObject.m_Vertices[2].Y);
                            wall.m_CollisionObject.m_Vertices[3] = new Vector2(wall.m_CenterPosition.X, wall.m_CollisionObject.m_Vertices[3].Y);
                        }
                        // Vertices 0 and 1 are the right end, so pulling them to the centre X
                        // drops the right half.
                        if (BallTransformedPosition.X > wall.m_CenterPosition.X && !wall.m_LockedTwo)
                        {
                            GameEngine.m_SoundSystem.PlayWallDestroyed();
                            m_LivesLeft -= 1;
                            m_Score -= wallRemovalPoints;
                            wall.m_ExtendingTwo = false;
                            wall.m_ActiveTwo= false;
                            wall.m_CollisionObject.m_Vertices[0] = new Vector2(wall.m_CenterPosition.X, wall.m_CollisionObject.m_Vertices[0].Y);
                            wall.m_CollisionObject.m_Vertices[1] = new Vector2(wall.m_CenterPosition.X, wall.m_CollisionObject.m_Vertices[1].Y);
                        }
                    }
                    // For a vertical wall, vertices 1 and 2 are the top end and 0 and 3 the bottom
                    // end, matching the Up and Down snaps in CheckTwoWallCollision.
                    if (wall.m_DirectionOne == Direction.Up) {
                        if (BallTransformedPosition.Y < wall.m_CenterPosition.Y && !wall.m_LockedOne)
                        {
                            GameEngine.m_SoundSystem.PlayWallDestroyed();
                            m_LivesLeft -= 1;
                            m_Score -= wallRemovalPoints;
                            wall.m_ExtendingOne = false;
                            wall.m_ActiveOne = false;
                            wall.m_CollisionObject.m_Vertices[1] = new Vector2(wall.m_CollisionObject.m_Vertices[1].X, wall.m_CenterPosition.Y);
                            wall.m_CollisionObject.m_Vertices[2] = new Vector2(wall.m_CollisionObject.m_Vertices[2].X, wall.m_CenterPosition.Y);
                        }
                        if (BallTransformedPosition.Y > wall.m_CenterPosition.Y && !wall.m_LockedTwo) {
                            GameEngine.m_SoundSystem.PlayWallDestroyed();
                            m_LivesLeft -= 1;
                            m_Score -= wallRemovalPoints;
                            wall.m_ExtendingTwo = false;
                            wall.m_ActiveTwo = false;
                            wall.m_CollisionObject.m_Vertices[0] = new Vector2(wall.m_CollisionObject.m_Vertices[0].X, wall.m_CenterPosition.Y);
                            wall.m_CollisionObject.m_Vertices[3] = new Vector2(wall.m_CollisionObject.m_Vertices[3].X, wall.m_CenterPosition.Y);
                        }
                    }
                    // Once neither half grows, the wall is retired if both halves were cut, and
                    // Update then removes it; growth is over either way. A fill happens only if
                    // some half locked, so a wall cut on both sides seals nothing.
                    if (!wall.m_ExtendingOne && !wall.m_ExtendingTwo)
                    {
                        if (!wall.m_ActiveOne && !wall.m_ActiveTwo) {
                            wall.m_Active = false;
                        }
                        m_WallExtending = false;
                        // Locked ends carry the Wall.Extra added in CheckAllCollision. It is taken
                        // off both ends while the field is filled and put back afterwards, the
                        // same bracket used in CheckAllCollision and Update.
                        if (wall.m_LockedOne || wall.m_LockedTwo)
                        {
                            ExtendWallExtra(wall, wall.m_DirectionOne, false);
                            ExtendWallExtra(wall, wall.m_DirectionTwo, false);
                            m_WallExtending = false;
                            FillEmptyBlocks(wall,GameEngine);
                            ExtendWallExtra(wall, wall.m_DirectionOne, true);
                            ExtendWallExtra(wall, wall.m_DirectionTwo, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Outcome of CheckTwoWallCollision: whether the walls met, and which end of the moving
        /// wall stopped. CheckAllCollision maps Left or Up to half one and Right or Down to half
        /// two. direction can stay NULL even when collided is true.
        /// </summary>
        public struct CollisionResults
        {
            public bool collided;
            public Direction direction;
        }
        /// <summary>
        /// Tests the growing wall against another, passing new Vector2(m_Speed) as the velocity,
        /// which sets both X and Y to the speed. On contact, the touching end of the moving wall is
        /// snapped flush to the obstacle's rectangle and its edges are rebuilt. Which end touched
        /// is found by asking whether the obstacle's rectangle contains that end's vertices,
        /// truncated to whole pixels.
        /// </summary>
        CollisionResults CheckTwoWallCollision(Wall MovingWall,Wall NonMovingWall){
            CollisionResults Results;
            Results.collided = false;
            Results.direction = Direction.NULL;
            if (MovingWall.m_CollisionObject.m_CollisionGroup == NonMovingWall.m_CollisionObject.m_CollisionGroup){
                return Results;

            }
            PolygonCollisionResult r;
            r = Polygon.TestObjectCollision(MovingWall.m_CollisionObject, NonMovingWall.m_CollisionObject,new Vector2(MovingWall.m_Speed));
            if (r.Intersect==true){
                Direction WallDir = Direction.NULL;
                //Horizontal Direction
                if (MovingWall.m_DirectionOne == Direction.Left){
                    if (NonMovingWall.m_Wall.Contains(new Point((int)MovingWall.m_CollisionObject.m_Vertices[0].X, (int)MovingWall.m_CollisionObject.m_Vertices[0].Y))
                     || NonMovingWall.m_Wall.Contains(new Point((int)MovingWall.m_CollisionObject.m_Vertices[1].X, (int)MovingWall.m_CollisionObject.m_Vertices[1].Y))) {
                        WallDir = Direction.Right;
                    }
                    if (NonMovingWall.m_Wall.Contains(new Point((int)MovingWall.m_CollisionObject.m_Vertices[2].X, (int)MovingWall.m_CollisionObject.m_Vertices[2].Y))
                     || NonMovingWall.m_Wall.Contains(new Point((int)MovingWall.m_CollisionObject.m_Vertices[3].X, (int)MovingWall.m_CollisionObject.m_Vertices[3].Y))) {
                        WallDir = Direction.Left;
                    }
                }
                //Vertical Direction
                if (MovingWall.m_DirectionOne == Direction.Up) {
                    if (NonMovingWall.m_Wall.Contains(new Point((int)MovingWall.m_CollisionObject.m_Vertices[2].X, (int)MovingWall.m_CollisionObject.m_Vertices[2].Y))
                     || NonMovingWall.m_Wall.Contains(new Point((int)MovingWall.m_CollisionObject.m_Vertices[1].X, (int)MovingWall.m_CollisionObject.m_Vertices[1].Y))) {
                        WallDir = Direction.Up;
                    }
                    if (NonMovingWall.m_Wall.Contains(new Point((int)MovingWall.m_CollisionObject.m_Vertices[0].X, (int)MovingWall.m_CollisionObject.m_Vertices[0].Y))
                     || NonMovingWall.m_Wall.Contains(new Point((int)MovingWall.m_CollisionObject.m_Vertices[3].X, (int)MovingWall.m_CollisionObject.m_Vertices[3].Y))) {
                        WallDir = Direction.Down;
                    }
                }
                // Snap example: a Right stop against an obstacle at X = 400 moves vertices 0 and 1
                // to X = 400, so the wall ends exactly at the obstacle's left edge. A Left stop
                // against one spanning X 100 to 120 puts vertices 2 and 3 at 120.
                if (WallDir == Direction.Right) {
                    MovingWall.m_CollisionObject.m_Vertices[0] = new Vector2(NonMovingWall.m_Wall.X, MovingWall.m_CollisionObject.m_Vertices[0].Y);
                    MovingWall.m_CollisionObject.m_Vertices[1] = new Vector2(NonMovingWall.m_Wall.X, MovingWall.m_CollisionObject.m_Vertices[1].Y);
                }
                if (WallDir == Direction.Left) {
                    MovingWall.m_CollisionObject.m_Vertices[2] = new Vector2(NonMovingWall.m_Wall.X + NonMovingWall.m_Wall.Width, MovingWall.m_CollisionObject.m_Vertices[2].Y);
                    MovingWall.m_CollisionObject.m_Vertices[3] = new Vector2(NonMovingWall.m_Wall.X + NonMovingWall.m_Wall.Width, MovingWall.m_CollisionObject.m_Vertices[3].Y);
                }
                if (WallDir == Direction.Up) {
                    MovingWall.m_CollisionObject.m_Vertices[2] = new Vector2(MovingWall.m_CollisionObject.m_Vertices[2].X,NonMovingWall.m_Wall.Y + NonMovingWall.m_Wall.Height);
                    MovingWall.m_CollisionObject.m_Vertices[1] = new Vector2(MovingWall.m_CollisionObject.m_Vertices[1].X,NonMovingWall.m_Wall.Y + NonMovingWall.m_Wall.Height);
                }
                if (WallDir== Direction.Down) {
                    MovingWall.m_CollisionObject.m_Vertices[3] = new Vector2(MovingWall.m_CollisionObject.m_Vertices[3].X,NonMovingWall.m_Wall.Y);
                    MovingWall.m_CollisionObject.m_Vertices[0] = new Vector2(MovingWall.m_CollisionObject.m_Vertices[0].X,NonMovingWall.m_Wall.Y);
                }
                // BuildEdges runs on every contact, so the edges match the vertices even when no
                // end was found inside and nothing was snapped.
                MovingWall.m_CollisionObject.BuildEdges();
                Results.collided = true;
                Results.direction = WallDir;
            }
            return Results;
        }
        /// <summary>
        /// Grows (positive) or shrinks the given end of the wall by Wall.Extra; Direction.NULL,
        /// which boundary walls have, leaves it unchanged. Callers pair a shrink with a later grow,
        /// so the wall ends at its earlier length.
        /// </summary>
        void ExtendWallExtra(Wall wall, Direction direction,bool positive) {
            if (direction == Direction.Right) {
                if (positive) {
                    wall.Extend(Direction.Right, Wall.Extra);
                }
                else { wall.Extend(Direction.Right, -Wall.Extra); }
            }
            if (direction == Direction.Left) {
                if (positive) {
                    wall.Extend(Direction.Left, Wall.Extra);
                }
                else { wall.Extend(Direction.Left, -Wall.Extra); }
            }
            if (direction == Direction.Down) {
                if (positive) {
                    wall.Extend(Direction.Down, Wall.Extra);
                }
                else { wall.Extend(Direction.Down, -Wall.Extra); }
            }
            if (direction == Direction.Up) {
                if (positive) {
                    wall.Extend(Direction.Up, Wall.Extra);
                }
                else { wall.Extend(Direction.Up, -Wall.Extra); }
            }
        }
        /// <summary>
        /// True as soon as any ball's bounding rectangle overlaps rect; false when there are no
        /// balls.
        /// </summary>
        bool CheckBallinRect(Rectangle rect) {
            for (int i = 0; i < m_Balls.Count; i++) {
                if (rect.Intersects(m_Balls[i].m_BoundingRect)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sweeps the open space next to StartRect and records it as blocks in the scratch list for
        /// InitialFloodDirection. Four zero-thickness seeds sit on StartRect's edges; each grows
        /// one pixel at a time until it meets a wall or an already recorded block, then backs off
        /// one pixel. A seed that moved more than one pixel is recorded and flooded from in turn.
        /// Walls that cover only part of a seed's front launch new seeds past their ends, so the
        /// recursion works around obstacles.
        /// </summary>
        void FloodArea(Rectangle StartRect,Direction InitialFloodDirection) {
            // The random colour is given only to the temporary obstacle walls built below.
            float r = (float)rand.NextDouble();
            float g = (float)rand.NextDouble();
            float b = (float)rand.NextDouble();
            Color LastWallColor = new Color(r, g, b, 0.01F);
            // Obstacles are a copy of every wall plus a Direction.NULL wall for each block already
            // recorded for this direction. NULL walls never launch side seeds, so recorded space
            // is a solid stop. LastBlocks is the shared field list, so blocks recorded later in
            // this call go into it, but only calls started after that see them as obstacles.
            List<Wall> Walls = new List<Wall>(m_Walls);
            List<EmptyBlock> LastBlocks = new List<EmptyBlock>();
            if (InitialFloodDirection == Direction.Up) { LastBlocks = m_UpBlocks; }
            if (InitialFloodDirection == Direction.Left) { LastBlocks = m_LeftBlocks; }
            if (InitialFloodDirection == Direction.Right) { LastBlocks = m_RightBlocks; }
            if (InitialFloodDirection == Direction.Down) { LastBlocks = m_DownBlocks; }
            for (int i = 0; i < LastBlocks.Count; i++) {
                Walls.Add(new Wall(LastBlocks[i].m_Block, Direction.NULL, Direction.NULL, 0, null, null, LastWallColor,false, false, 0));
            }
            // Each seed has zero size across its sweep, so a zero-width StartRect sweeps only
            // right and left, and a zero-height one only up and down. Example: StartRect (100, 50,
            // 0, 200) gives a right seed at X 100 spanning Y 50 to 250, while its up seed has zero
            // width and stops at once.
            EmptyBlock UpBlock = new EmptyBlock(StartRect.X, StartRect.Y, StartRect.Width, 0,false,false,false,false, m_EmptyBlockTexture, new Color(0, 255, 0, 100));
            EmptyBlock LeftBlock = new EmptyBlock(StartRect.X, StartRect.Y, 0, StartRect.Height,false,false,false,false, m_EmptyBlockTexture, new Color(0, 0, 255, 100));
            EmptyBlock RightBlock = new EmptyBlock(StartRect.X+StartRect.Width,StartRect.Y, 0, StartRect.Height, false, false, false, false, m_EmptyBlockTexture, new Color(255, 0, 0, 100));
            EmptyBlock DownBlock = new EmptyBlock(StartRect.X, StartRect.Y + StartRect.Height, StartRect.Width, 0, false, false, false, false, m_EmptyBlockTexture, new Color(255, 0, 255, 100));
            bool ContinueRight = true;
            int distanceRight=0;
            while (ContinueRight) {
                // A front with no height has nothing to sweep. Only this sweep skips an obstacle
                // whose rectangle equals StartRect, so StartRect, when it is among the obstacles,
                // cannot stop it.
                if (RightBlock.m_Block.Height <= 0) {
                    break;
                }
                RightBlock.Extend(Direction.Right, 1);
                distanceRight++;
                for (int i = 0; i < Walls.Count; i++) {
                    // On the first overlap the block steps back one pixel. Because Intersects
                    // treats edge-touching rectangles as apart, the block then ends flush against
                    // the obstacle.
                    if (RightBlock.m_Block.Intersects(Walls[i].m_Wall)&&Walls[i].m_Wall!=StartRect) {
                        ContinueRight = false;
                        RightBlock.Extend(Direction.Right, -1);
                        if (RightBlock.m_Block.Width < 0 || RightBlock.m_Block.Height < 0) { break; }
                        float RightStartY = RightBlock.m_Block.Y;
                        float RightEndY = RightBlock.m_Block.Y + RightBlock.m_Block.Height;
                        // A vertical wall (DirectionOne Up) may cover only part of the front. If
                        // its bottom falls strictly inside the front's Y span, a zero-width seed
                        // from the wall's bottom to the front's bottom continues past it; if its
                        // top does, a seed from the front's top to the wall's top continues.
                        // Example: a front spanning Y 100 to 300 against a wall spanning 150 to
                        // 250 gives seeds for 250–300 and 100–150 at the wall's left edge.
                        if (Walls[i].m_DirectionOne == Direction.Up){
                            if (RightStartY < Walls[i].m_Wall.Y + Walls[i].m_Wall.Height && Walls[i].m_Wall.Y + Walls[i].m_Wall.Height < RightEndY) {
                                Rectangle NewFloodUpRect = new Rectangle(Walls[i].m_Wall.X, Walls[i].m_Wall.Y + Walls[i].m_Wall.Height, 0, RightBlock.m_Block.Y + RightBlock.m_Block.Height - (Walls[i].m_Wall.Y + Walls[i].m_Wall.Height));
                                FloodArea(NewFloodUpRect, InitialFloodDirection);
                            }
                            if (RightStartY < Walls[i].m_Wall.Y && Walls[i].m_Wall.Y < RightEndY) {
                                Rectangle NewFloodDownRect = new Rectangle(Walls[i].m_Wall.X, RightBlock.m_Block.Y, 0, Walls[i].m_Wall.Y - RightBlock.m_Block.Y);
                                FloodArea(NewFloodDownRect, InitialFloodDirection);
                            }
                        }
                        // A horizontal wall gets both seeds without a range check. When it lies
                        // outside the front, a seed comes out with zero or negative height, and
                        // its call does no sweeping.
                        if (Walls[i].m_DirectionOne == Direction.Left) {
                            Rectangle NewFloodDownRect = new Rectangle(Walls[i].m_Wall.X, RightBlock.m_Block.Y, 0, Walls[i].m_Wall.Y - RightBlock.m_Block.Y);
                            Rectangle NewFloodUpRect = new Rectangle(Walls[i].m_Wall.X, Walls[i].m_Wall.Y + Walls[i].m_Wall.Height, 0, RightBlock.m_Block.Y + RightBlock.m_Block.Height - (Walls[i].m_Wall.Y + Walls[i].m_Wall.Height));
                            FloodArea(NewFloodDownRect, InitialFloodDirection);
                            FloodArea(NewFloodUpRect, InitialFloodDirection);
                        }
                        // A front that stopped after one step has zero width after the back-off
                        // and is not recorded. The break leaves the obstacle loop, and
                        // ContinueRight is already false, so the sweep ends.
                        if (distanceRight <= 1) { break; }
                        // Recording the block before recursing makes it an obstacle for the call
                        // it starts and for every later call; that call sweeps up and down from
                        // the block to fill the space beside it.
                        LastBlocks.Add(RightBlock);
                        FloodArea(RightBlock.m_Block, InitialFloodDirection);
                    }
                }
            }
            // The left sweep mirrors the right one, but places continuation seeds at the hit
            // wall's right edge, the side it approaches from.
            bool ContinueLeft = true;
            int distanceLeft = 0;
            while (ContinueLeft) {
                if(LeftBlock.m_Block.Height<=0){
                    break;
                }
                LeftBlock.Extend(Direction.Left, 1);
                distanceLeft++;
                for (int i = 0; i < Walls.Count; i++){
                    if (LeftBlock.m_Block.Intersects(Walls[i].m_Wall))
                    {
                        ContinueLeft = false;
                        LeftBlock.Extend(Direction.Left, -1);
                        if (LeftBlock.m_Block.Width < 0||LeftBlock.m_Block.Height<0) { break; }
                        float LeftStartY = LeftBlock.m_Block.Y;
                        float LeftEndY = LeftBlock.m_Block.Y + LeftBlock.m_Block.Height;
                        if (Walls[i].m_DirectionOne == Direction.Up)
                        {
                            if (LeftStartY < Walls[i].m_Wall.Y + Walls[i].m_Wall.Height && Walls[i].m_Wall.Y + Walls[i].m_Wall.Height < LeftEndY)
                            {
                                Rectangle NewFloodUpRect = new Rectangle(Walls[i].m_Wall.X + Walls[i].m_Wall.Width, Walls[i].m_Wall.Y + Walls[i].m_Wall.Height, 0, LeftBlock.m_Block.Y + LeftBlock.m_Block.Height - (Walls[i].m_Wall.Y + Walls[i].m_Wall.Height));
                                FloodArea(NewFloodUpRect, InitialFloodDirection);
                            }
                            if (LeftStartY < Walls[i].m_Wall.Y && Walls[i].m_Wall.Y < LeftEndY)
                            {
                                Rectangle NewFloodDownRect = new Rectangle(Walls[i].m_Wall.X + Walls[i].m_Wall.Width, LeftBlock.m_Block.Y, 0, Walls[i].m_Wall.Y - LeftBlock.m_Block.Y);
                                FloodArea(NewFloodDownRect, InitialFloodDirection);
                            }
                        }
                        if (Walls[i].m_DirectionOne == Direction.Left)
                        {
                            Rectangle NewFloodDownRect = new Rectangle(Walls[i].m_Wall.X + Walls[i].m_Wall.Width, LeftBlock.m_Block.Y, 0, Walls[i].m_Wall.Y - LeftBlock.m_Block.Y);
                            Rectangle NewFloodUpRect = new Rectangle(Walls[i].m_Wall.X + Walls[i].m_Wall.Width, Walls[i].m_Wall.Y + Walls[i].m_Wall.Height, 0, LeftBlock.m_Block.Y + LeftBlock.m_Block.Height - (Walls[i].m_Wall.Y + Walls[i].m_Wall.Height));
                            FloodArea(NewFloodDownRect, InitialFloodDirection);
                            FloodArea(NewFloodUpRect, InitialFloodDirection);
                        }
                        if (distanceLeft <= 1) { break; }
                        LastBlocks.Add(LeftBlock);
                        FloodArea(LeftBlock.m_Block, InitialFloodDirection);
                    }
                }
            }
            // The up and down sweeps swap the axes: fronts have zero height, a horizontal wall
            // (DirectionOne Left) that covers only part of the front leaves room past its ends,
            // and a vertical wall gets both seeds without a check.
            bool ContinueUp = true;
            int distanceUp = 0;
            while (ContinueUp)
            {
                if (UpBlock.m_Block.Width<= 0){
                    break;        
                }
                UpBlock.Extend(Direction.Up, 1);
                distanceUp++;
                for (int i = 0; i < Walls.Count; i++){
                    if (UpBlock.m_Block.Intersects(Walls[i].m_Wall))
                    {
                        ContinueUp = false;
                        UpBlock.Extend(Direction.Up, -1);
                        if (UpBlock.m_Block.Width < 0||UpBlock.m_Block.Height<0){ break; }
                        float UpStartX = UpBlock.m_Block.X;
                        float UpEndX = UpBlock.m_Block.X + UpBlock.m_Block.Width;
                        if (Walls[i].m_DirectionOne == Direction.Left)
                        {
                            if (UpStartX < Walls[i].m_Wall.X + Walls[i].m_Wall.Width && Walls[i].m_Wall.X + Walls[i].m_Wall.Width < UpEndX)
                            {
                                // The seed to the right of the wall starts at the wall's bottom Y
                                // and spans from the wall's right end to the front's right end.
                                Rectangle NewFloodRightRect = new Rectangle(Walls[i].m_Wall.X + Walls[i].m_Wall.Width, Walls[i].m_Wall.Y + Walls[i].m_Wall.Height, UpBlock.m_Block.X + UpBlock.m_Block.Width - (Walls[i].m_Wall.X + Walls[i].m_Wall.Width), 0);
                                FloodArea(NewFloodRightRect, InitialFloodDirection);
                            }
                            if (UpStartX < Walls[i].m_Wall.X && Walls[i].m_Wall.X < UpEndX)
                            {
                                Rectangle NewFloodLeftRect = new Rectangle(UpBlock.m_Block.X, UpBlock.m_Block.Y, Walls[i].m_Wall.X - UpBlock.m_Block.X, 0);
                                FloodArea(NewFloodLeftRect, InitialFloodDirection);
                            }
                        }
                        if (Walls[i].m_DirectionOne == Direction.Up)
                        {
                            Rectangle NewFloodLeftRect = new Rectangle(UpBlock.m_Block.X, UpBlock.m_Block.Y, Walls[i].m_Wall.X - UpBlock.m_Block.X, 0);
                            Rectangle NewFloodRightRect = new Rectangle(Walls[i].m_Wall.X + Walls[i].m_Wall.Width, UpBlock.m_Block.Y, UpBlock.m_Block.X + UpBlock.m_Block.Width - (Walls[i].m_Wall.X + Walls[i].m_Wall.Width), 0);
                            FloodArea(NewFloodLeftRect, InitialFloodDirection);
                            FloodArea(NewFloodRightRect, InitialFloodDirection);
                        }
                        if (distanceUp <= 1) { break; }
                        LastBlocks.Add(UpBlock);
                        FloodArea(UpBlock.m_Block, InitialFloodDirection);
                    }
                }
            }
            // The down sweep mirrors the up sweep from the bottom edge of StartRect; it also stops
            // without recording when the front moved only one pixel.
            bool ContinueDown = true;
            int distanceDown = 0;
            while (ContinueDown){
                if (DownBlock.m_Block.Width <= 0) {
                    break;
                }
                DownBlock.Extend(Direction.Down, 1);
                distanceDown++;
                for (int i = 0; i < Walls.Count; i++){
                    bool CollidedWithBound = DownBlock.m_Block.Intersects(Walls[i].m_Wall);
                    if (CollidedWithBound){
                        ContinueDown = false;
                        DownBlock.Extend(Direction.Down, -1);
                        if (DownBlock.m_Block.Width < 0) { break; }
                        if (DownBlock.m_Block.Height < 0) { break; }
                        float DownStartX = DownBlock.m_Block.X;
                        float DownEndX = DownBlock.m_Block.X + DownBlock.m_Block.Width;
                        if (Walls[i].m_DirectionOne == Direction.Left) {
                            if (DownStartX < Walls[i].m_Wall.X + Walls[i].m_Wall.Width && Walls[i].m_Wall.X + Walls[i].m_Wall.Width < DownEndX) {
                                Rectangle NewFloodRightRect = new Rectangle(Walls[i].m_Wall.X+Walls[i].m_Wall.Width,Walls[i].m_Wall.Y+Walls[i].m_Wall.Height,DownBlock.m_Block.X + DownBlock.m_Block.Width - (Walls[i].m_Wall.X + Walls[i].m_Wall.Width),0);
                                FloodArea(NewFloodRightRect, InitialFloodDirection);
                            }
                            if (DownStartX<Walls[i].m_Wall.X && Walls[i].m_Wall.X < DownEndX) {
                                Rectangle NewFloodLeftRect = new Rectangle(DownBlock.m_Block.X, DownBlock.m_Block.Y+ Walls[i].m_Wall.Height,Walls[i].m_Wall.X-DownBlock.m_Block.X,0);
                                FloodArea(NewFloodLeftRect, InitialFloodDirection);
                            }
                        }
                        if (Walls[i].m_DirectionOne == Direction.Up) {
                            Rectangle NewFloodLeftRect = new Rectangle(DownBlock.m_Block.X, DownBlock.m_Block.Y, Walls[i].m_Wall.X - DownBlock.m_Block.X, 0);
                            Rectangle NewFloodRightRect = new Rectangle(Walls[i].m_Wall.X + Walls[i].m_Wall.Width, DownBlock.m_Block.Y, DownBlock.m_Block.X + DownBlock.m_Block.Width - (Walls[i].m_Wall.X + Walls[i].m_Wall.Width), 0);
                            FloodArea(NewFloodLeftRect, InitialFloodDirection);
                            FloodArea(NewFloodRightRect, InitialFloodDirection);
                        }
                        if (distanceDown <= 1) { break; }
                        LastBlocks.Add(DownBlock);
                        FloodArea(DownBlock.m_Block, InitialFloodDirection);
                    }
                }
            }
        }
        
        /// <summary>
        /// Renders the kept blocks into one texture the size of their bounding box and returns how
        /// many of its pixels are covered. Counting rendered pixels rather than adding block areas
        /// counts overlapping blocks only once. An empty list returns 0 and adds no texture.
        /// Example: blocks (100, 50, 40, 30) and (140, 50, 20, 30) give a 60 by 30 box at (100, 50)
        /// and 1800 covered pixels.
        /// </summary>
        int GenerateEmptyTexture(Engine GameEngine,List<EmptyBlock> EmptyBlocks) {
            if (EmptyBlocks.Count <= 0) { return 0; }
            float fTotalLeft = float.MaxValue;
            float fTotalTop = float.MaxValue;
            float fTotalRight = float.MinValue;
            float fTotalBottom = float.MinValue;
            for (int i = 0; i < EmptyBlocks.Count; i++) {
                if (EmptyBlocks[i].m_Block.X < fTotalLeft) { fTotalLeft = EmptyBlocks[i].m_Block.X; }
                if (EmptyBlocks[i].m_Block.Y < fTotalTop) { fTotalTop = EmptyBlocks[i].m_Block.Y; }
                if (EmptyBlocks[i].m_Block.X + EmptyBlocks[i].m_Block.Width > fTotalRight) { fTotalRight = EmptyBlocks[i].m_Block.X + EmptyBlocks[i].m_Block.Width; }
                if (EmptyBlocks[i].m_Block.Y + EmptyBlocks[i].m_Block.Height > fTotalBottom) { fTotalBottom = EmptyBlocks[i].m_Block.Y + EmptyBlocks[i].m_Block.Height; }
            }
            int width = (int)(fTotalRight - fTotalLeft);
            int height = (int)(fTotalBottom - fTotalTop);
            Texture2D emptyTexture = new Texture2D(GameEngine.GraphicsDevice,width,  height);
            RenderTarget2D t = new RenderTarget2D(GameEngine.GraphicsDevice, width, height, false,SurfaceFormat.Color,DepthFormat.Depth24Stencil8);
            SpriteBatch spriteBatch = new SpriteBatch(GameEngine.GraphicsDevice);

            
            // Drawing goes to the off-screen target, cleared to fully transparent, so only pixels
            // a block covers end with nonzero alpha. Each block is drawn in opaque black, offset
            // by the box's top-left corner.
            spriteBatch.GraphicsDevice.SetRenderTarget(t);
            spriteBatch.Begin();
            spriteBatch.GraphicsDevice.Clear(new Color(0,0,0,0));
            Texture2D emptyBlockTexture = GameEngine.Content.Load<Texture2D>("Sprites//Blank");
            for (int i = 0; i < EmptyBlocks.Count; i++) {
                Rectangle DrawnRectangle = new Rectangle(EmptyBlocks[i].m_Block.X- (int)fTotalLeft, EmptyBlocks[i].m_Block.Y- (int)fTotalTop, EmptyBlocks[i].m_Block.Width,EmptyBlocks[i].m_Block.Height);
                spriteBatch.Draw(emptyBlockTexture, DrawnRectangle, new Rectangle(0, 0,100,100), new Color(0,0,0), 0F, Vector2.Zero, SpriteEffects.None, 1F);
            }
            spriteBatch.End();            
            // The default target is restored before reading back. The pixel data is then copied
            // into emptyTexture, which m_EmptyTextures keeps and Clear later disposes.
            spriteBatch.GraphicsDevice.SetRenderTarget(null);           
            //getting elements from texture drawed
            Color[] TextureData = new Color[t.Width * t.Height];
            t.GetData(TextureData);
            t.Dispose();
            spriteBatch.Dispose();
            int TextureArea=0;
            for (int i = 0; i < TextureData.Length; i++) {
                if (TextureData[i].A != 0) {
                    TextureArea++;
                }
            }
            emptyTexture.SetData(TextureData);
            Vector2 position = new Vector2(fTotalLeft, fTotalTop);
            emptyDrawPack c = new emptyDrawPack(emptyTexture,position);
            m_EmptyTextures.Add(c);
            return TextureArea;
        }
        /// <summary>
        /// Floods all four sides of the finished wall, each into its own scratch list, then judges
        /// each side alone. A side that any ball touches is not filled. A side touched by exactly
        /// one ball counts that ball as isolated when the wall is locked at both ends. The
        /// untouched sides are rendered and added to m_FilledArea, and appended to m_EmptyBlocks,
        /// where Add uses them to refuse overlapping walls.
        /// </summary>
        void FillEmptyBlocks(Wall FinishedWall,Engine engine) {
            // Seeds lie on the wall's edges with zero thickness: a wall (200, 100, 10, 300) gives
            // a right seed at X 210 spanning Y 100 to 400.
            EmptyBlock RightBlock = new EmptyBlock(FinishedWall.m_Wall.X + FinishedWall.m_Wall.Width, FinishedWall.m_Wall.Y, 0, FinishedWall.m_Wall.Height, false, false, false, false, m_EmptyBlockTexture, Color.Red);
            EmptyBlock LeftBlock = new EmptyBlock(FinishedWall.m_Wall.X, FinishedWall.m_Wall.Y, 0, FinishedWall.m_Wall.Height, false, false, false, false, m_EmptyBlockTexture, Color.Red);
            EmptyBlock UpBlock = new EmptyBlock(FinishedWall.m_Wall.X, FinishedWall.m_Wall.Y, FinishedWall.m_Wall.Width, 0, false, false, false, false, m_EmptyBlockTexture, Color.Red);
            EmptyBlock DownBlock = new EmptyBlock(FinishedWall.m_Wall.X, FinishedWall.m_Wall.Y + FinishedWall.m_Wall.Height, FinishedWall.m_Wall.Width, 0, false, false, false, false, m_EmptyBlockTexture, Color.Red);
            FloodArea(RightBlock.m_Block, Direction.Right);
            FloodArea(LeftBlock.m_Block, Direction.Left);
            FloodArea(UpBlock.m_Block, Direction.Up);
            FloodArea(DownBlock.m_Block, Direction.Down);
            List<EmptyBlock> WinningBlocks = new List<EmptyBlock>();
            bool WallIsGood = true;
            Ball BallThatIslolated = null;
            float EmptyBlockArea = 0;
            int BallCount = 0;
            // Any ball touching any block on a side rejects the whole side. A side's blocks can
            // overlap, so a ball is counted only when it is not the ball counted last: BallCount
            // is 1 when one ball alone touches the side, and 2 or more once another is seen.
            for (int i = 0; i < m_UpBlocks.Count; i++) {
                for (int j = 0; j < m_Balls.Count; j++) {
                    if (m_UpBlocks[i].m_Block.Intersects(m_Balls[j].m_BoundingRect)) {
                        WallIsGood = false;
                        if (m_Balls[j] != BallThatIslolated) { BallCount++; }
                        BallThatIslolated = m_Balls[j];
                        if (BallCount > 1) { break; }
                    }
                }
                if (WallIsGood) {
                    EmptyBlockArea += m_UpBlocks[i].m_Block.Width * m_UpBlocks[i].m_Block.Height;
                }
            }
            if (WallIsGood) {
                WinningBlocks.AddRange(m_UpBlocks);
            }
            // Isolation needs exactly one ball on the side and both halves locked, so a wall
            // stopped by a ball cutting one half isolates nothing. m_IsolatedBalls keeps a ball
            // from counting twice across walls.
            if (BallCount == 1 && FinishedWall.m_LockedOne && FinishedWall.m_LockedTwo) {
                bool BallisFresh = true;
                for (int x = 0; x < m_IsolatedBalls.Count; x++) {
                    if (m_IsolatedBalls[x] == BallThatIslolated) {
                        BallisFresh = false;
                    }
                }
                if (BallisFresh) { 
                    m_BallsIsolated++; 
                    m_IsolatedBalls.Add(BallThatIslolated); 
                }
            }
            // The same test repeats for the down, left and right sides with the trackers reset, so
            // each side is judged only by the balls on it.
            WallIsGood = true;
            BallThatIslolated = null;
            EmptyBlockArea = 0;
            BallCount = 0;
            for (int i = 0; i < m_DownBlocks.Count; i++) {
                for (int j = 0; j < m_Balls.Count; j++) {
                    if (m_DownBlocks[i].m_Block.Intersects(m_Balls[j].m_BoundingRect)) {
                        WallIsGood = false;
                        if (m_Balls[j] != BallThatIslolated) { BallCount++; }
                        BallThatIslolated = m_Balls[j];
                        if (BallCount > 1) { break; }
                    }
                }
                if (WallIsGood) {
                    EmptyBlockArea += m_DownBlocks[i].m_Block.Width * m_DownBlocks[i].m_Block.Height;
                }
            }
            if (WallIsGood) {
                WinningBlocks.AddRange(m_DownBlocks);
            }
            if (BallCount == 1 && FinishedWall.m_LockedOne && FinishedWall.m_LockedTwo) {
                bool BallisFresh = true;
                for (int x = 0; x < m_IsolatedBalls.Count; x++) {
                    if (m_IsolatedBalls[x] == BallThatIslolated) {
                        BallisFresh = false;
                    }
                }
                if (BallisFresh){
                    m_BallsIsolated++;
                    m_IsolatedBalls.Add(BallThatIslolated);
                }
            }
            WallIsGood = true;
            BallThatIslolated = null;
            EmptyBlockArea = 0;
            BallCount = 0;
            for (int i = 0; i < m_LeftBlocks.Count; i++) {
                for (int j = 0; j < m_Balls.Count; j++) {
                    if (m_LeftBlocks[i].m_Block.Intersects(m_Balls[j].m_BoundingRect)) {
                        WallIsGood = false;
                        if (m_Balls[j] != BallThatIslolated) { BallCount++; }
                        BallThatIslolated = m_Balls[j];
                        if (BallCount > 1) { break; }
                    }
                }
                if (WallIsGood) {
                    EmptyBlockArea += m_LeftBlocks[i].m_Block.Width * m_LeftBlocks[i].m_Block.Height;
                }
            }
            if (WallIsGood) {
                WinningBlocks.AddRange(m_LeftBlocks);
            }
            if (BallCount == 1 && FinishedWall.m_LockedOne && FinishedWall.m_LockedTwo) {
                bool BallisFresh = true;
                for (int x = 0; x < m_IsolatedBalls.Count; x++) {
                    if (m_IsolatedBalls[x] == BallThatIslolated) {
                        BallisFresh = false;
                    }
                }
                if (BallisFresh)
                {
                    m_BallsIsolated++;
                    m_IsolatedBalls.Add(BallThatIslolated);
                }
            }
            WallIsGood = true;
            BallThatIslolated = null;
            EmptyBlockArea = 0;
            BallCount = 0;
            for (int i = 0; i < m_RightBlocks.Count; i++) {
                for (int j = 0; j < m_Balls.Count; j++) {
                    if (m_RightBlocks[i].m_Block.Intersects(m_Balls[j].m_BoundingRect)) {
                        WallIsGood = false;
                        if (m_Balls[j] != BallThatIslolated) { BallCount++; }
                        BallThatIslolated = m_Balls[j];
                        if (BallCount > 1) { break; }
                    }
                }
                if (WallIsGood)
                {
                    EmptyBlockArea += m_RightBlocks[i].m_Block.Width * m_RightBlocks[i].m_Block.Height;
                }
            }
            if (WallIsGood) {
                WinningBlocks.AddRange(m_RightBlocks);
            }
            if (BallCount == 1 && FinishedWall.m_LockedOne && FinishedWall.m_LockedTwo) {
                bool BallisFresh = true;
                for (int x = 0; x < m_IsolatedBalls.Count; x++) {
                    if (m_IsolatedBalls[x] == BallThatIslolated) {
                        BallisFresh = false;
                    }
                }
                if (BallisFresh)
                {
                    m_BallsIsolated++;
                    m_IsolatedBalls.Add(BallThatIslolated);
                }
            }
            // New empty lists make the next fill start clean; the kept blocks live on through
            // WinningBlocks.
            m_UpBlocks = new List<EmptyBlock>();
            m_LeftBlocks = new List<EmptyBlock>();
            m_RightBlocks = new List<EmptyBlock>();
            m_DownBlocks = new List<EmptyBlock>();
            List<EmptyBlock> WinningBlocksCopy = new List<EmptyBlock>();
            WinningBlocksCopy.AddRange(WinningBlocks);
            // Kept sides add their covered pixels once, even where their blocks overlap; if no
            // side is kept, the call adds 0 and no texture.
            m_FilledArea+=GenerateEmptyTexture(engine,WinningBlocksCopy);
            
            m_EmptyBlocks.AddRange(WinningBlocks);
            
           
        }
        /// <summary>
        /// First stops growing walls against every other wall, then bounces every ball off every
        /// wall. Because the wall pass runs first, a half locked in it can no longer be cut in the
        /// ball pass of the same frame.
        /// </summary>
        void CheckAllCollision(Engine GameEngine,bool PlayBounceSound) {
            for (int i = 0; i < m_Walls.Count; i++)
            {
                if (m_Walls[i].m_ExtendingOne || m_Walls[i].m_ExtendingTwo)
                {
                    for (int j = 0; j < m_Walls.Count; j++) {
                        if (j != i) {
                                CollisionResults Result = CheckTwoWallCollision(m_Walls[i],m_Walls[j]);
                                if(Result.collided){
                                    // A hit adds Wall.Extra past the stopping end and locks the
                                    // matching half: Right or Down is half two, Left or Up is half
                                    // one. The creation-done sound plays only if that half was
                                    // still growing, so a wall touching several others at one end
                                    // plays it once.
                                    ExtendWallExtra(m_Walls[i],Result.direction,true);
                                    if (Result.direction == Direction.Right || Result.direction == Direction.Down) {
                                        if(m_Walls[i].m_ExtendingTwo)
                                        GameEngine.m_SoundSystem.PlayWallCreationDone();
                                        m_Walls[i].m_ExtendingTwo = false;
                                        m_Walls[i].m_LockedTwo = true;
                                    }
                                    if (Result.direction == Direction.Left || Result.direction == Direction.Up) {
                                        if(m_Walls[i].m_ExtendingOne)
                                        GameEngine.m_SoundSystem.PlayWallCreationDone();
                                        m_Walls[i].m_ExtendingOne = false;
                                        m_Walls[i].m_LockedOne = true;
                                    }
                                }
                                // This check sits inside the loop over the other walls, so the
                                // fill runs right after the hit that stops the last half, and the
                                // break keeps it from running again for the same wall. Extra
                                // length is trimmed for the fill and restored afterwards.
                                if (!m_Walls[i].m_ExtendingOne && !m_Walls[i].m_ExtendingTwo) {
                                    ExtendWallExtra(m_Walls[i], m_Walls[i].m_DirectionOne, false);
                                    ExtendWallExtra(m_Walls[i], m_Walls[i].m_DirectionTwo, false);
                                    m_WallExtending = false;
                                    FillEmptyBlocks(m_Walls[i], GameEngine);
                                    ExtendWallExtra(m_Walls[i], m_Walls[i].m_DirectionOne, true);
                                    ExtendWallExtra(m_Walls[i], m_Walls[i].m_DirectionTwo, true);
                                    break;
                                }
                            }
                        }
                }
            }
            for (int i = 0; i < m_Walls.Count; i++) {
                for (int j = 0; j < m_Balls.Count; j++) {                    
                    CheckWallBallCollision(m_Walls[i],m_Balls[j],GameEngine,PlayBounceSound);
                }
                
            }
        }

        /// <summary>
        /// Runs one frame in this order: death check, collisions and fills, wall and ball updates,
        /// removal of retired walls, then the fill percentage, score and level-end flags. Sounds
        /// fire only on the frame a flag changes, using the last-frame fields.
        /// </summary>
        public void Update(GameMode CurrentGameMode,Engine GameEngine,bool PlayBounceSound) {
            // Update never clears m_Dead; the lost sound plays only on the frame it first becomes
            // true.
            if (m_LivesLeft <= 0){
                m_Dead = true;
                if (!DeadLastFrame && m_Dead){
                    GameEngine.m_SoundSystem.PlayLevelLost();
                }
            }
            DeadLastFrame = m_Dead;
            float TotalWallArea = 0;
            CheckAllCollision(GameEngine,PlayBounceSound);
            for (int i = 0; i < m_Walls.Count; i++)
            {
                m_Walls[i].Update();
                // Only finished directional walls count toward the fill: boundaries have
                // Direction.NULL, and growing walls are skipped. Their area is read between
                // trimming and restoring Wall.Extra, the same bracket used around the fills.
                if ((!m_Walls[i].m_ExtendingOne && !m_Walls[i].m_ExtendingTwo) && (m_Walls[i].m_DirectionOne != Direction.NULL && m_Walls[i].m_DirectionTwo != Direction.NULL))
                {
                    ExtendWallExtra(m_Walls[i], m_Walls[i].m_DirectionOne, false);
                    ExtendWallExtra(m_Walls[i], m_Walls[i].m_DirectionTwo, false);
                    TotalWallArea+=m_Walls[i].m_WallArea;
                    ExtendWallExtra(m_Walls[i], m_Walls[i].m_DirectionOne, true);
                    ExtendWallExtra(m_Walls[i], m_Walls[i].m_DirectionTwo, true);
                }
                // Removing shifts the later walls down one slot, so i steps back to visit the wall
                // that moved into this index.
                if (!m_Walls[i].m_Active)
                {
                    Remove(m_Walls[i]);
                    i--;
                }
            }
            // Balls update after the collision pass, so this frame's bounce pushes and flipped
            // directions are already in place.
            for (int i = 0; i < m_Balls.Count; i++) {
                m_Balls[i].Update();
            }
  
            m_PointSystem.Update();
            float PreviousPercent = m_FilledPercent;
            // Example: 90000 filled pixels plus 10000 of wall in a 400000-pixel window give 25%;
            // coming from 24%, that adds 1 to the score. The cast truncates each frame's change
            // toward zero, so a rise of 0.6 adds nothing and a drop of 1.5 takes off 1.
            m_FilledPercent = ((m_FilledArea + TotalWallArea) / m_GameWindowArea) * 100;
            if (m_FilledPercent != PreviousPercent) {
                m_Score += (int)(m_FilledPercent - PreviousPercent);
            }
            if (CurrentGameMode == GameMode.Domination)
            {
                // Domination ends above 80%; the won sound plays on the first frame
                // m_DrawingLevelEnd is set.
                if (m_FilledPercent > 80) { m_DrawingLevelEnd = true; }
                if (!WonDomLastFrame && m_DrawingLevelEnd)
                {
                    GameEngine.m_SoundSystem.PlayLevelWon();
                }
                WonDomLastFrame = m_DrawingLevelEnd;
            }
            else if (CurrentGameMode == GameMode.Isolation) {
                // Isolation ends once the isolated count reaches the ball count; with no balls, 0
                // >= 0 ends it at once. Isolated balls stay in m_Balls, so the count is compared
                // against every ball.
                if (m_BallsIsolated >= m_Balls.Count)
                {
                    m_DrawingLevelEnd = true;
                }
                if (!WonDomLastFrame && m_DrawingLevelEnd)
                {
                    GameEngine.m_SoundSystem.PlayLevelWon();
                }
                WonDomLastFrame = m_DrawingLevelEnd;
            }
            // The end-of-expansion sound plays on the frame m_WallExtending falls, whether the
            // wall locked or was cut.
            if (LastFramWallExtending && !m_WallExtending) {
                GameEngine.m_SoundSystem.PlayEndWallExpanding();
            }
            LastFramWallExtending = m_WallExtending;
        }
        /// <summary>
        /// Draws score, walls, balls, isolated-ball highlights and fill textures. With DrawWalls
        /// false, the first three walls in the list are skipped; while the list still starts as
        /// GenerateBoundries built it, these are the top, bottom and right boundaries. Fill
        /// textures go through GameEngine.m_SpriteBatch rather than the SpriteBatch parameter.
        /// </summary>
        public void Draw(SpriteBatch SpriteBatch,DebugDisplay Debug,bool DrawWalls, GameMode mode, Engine GameEngine) {           
            m_PointSystem.Draw(SpriteBatch);
            if (DrawWalls) {
                for (int i = 0; i < m_Walls.Count; i++)
                {
                    m_Walls[i].Draw(SpriteBatch, Debug);
                }
            }
            else {
                for (int i = 3; i < m_Walls.Count; i++)
                {
                    m_Walls[i].Draw(SpriteBatch, Debug);
                }
            }
            for (int i = 0; i < m_Balls.Count; i++) {
                m_Balls[i].Draw(SpriteBatch, Debug);
            }
            if (mode == GameMode.Isolation) {
                // Isolated balls are also in m_Balls, so each is drawn again here and then
                // overlaid with its own sprite tinted dark red at layer depth 0.9.
                for (int i = 0; i < m_IsolatedBalls.Count; i++) {
                    m_IsolatedBalls[i].Draw(SpriteBatch, Debug);
                    SpriteBatch.Draw(m_IsolatedBalls[i].m_Sprite, new Rectangle((int)m_IsolatedBalls[i].m_Position.X, (int)m_IsolatedBalls[i].m_Position.Y, m_IsolatedBalls[i].m_BoundingRect.Width, m_IsolatedBalls[i].m_BoundingRect.Height), m_IsolatedBalls[i].m_Sprite.Bounds, new Color(150, 0, 0), 0F, Vector2.Zero, SpriteEffects.None, 0.9F);
                }
            }
            // Fills draw white-tinted at alpha 115 of 255, at layer depth 0.2, at the top-left
            // corner stored when they were rendered.
            for(int i=0;i<m_EmptyTextures.Count;i++){
                GameEngine.m_SpriteBatch.Draw(m_EmptyTextures[i].EmptyTexture, m_EmptyTextures[i].Position,m_EmptyTextures[i].EmptyTexture.Bounds, new Color(255, 255, 255, 115), 0F, Vector2.Zero, 1, SpriteEffects.None, 0.2F);
            }
            
        
        }
        /// <summary>
        /// A rectangle that can grow from any edge; FloodArea, FillEmptyBlocks and
        /// GenerateEmptyTexture read and resize m_Block directly.
        /// </summary>
        public class EmptyBlock {
            public Rectangle m_Block;
            Texture2D m_Texture;
            Color m_Color;
            bool m_Extending_Right,m_Extending_Down,m_Extending_Left,m_Extending_Up;
            /// <summary>
            /// The constructor's flags are in the order right, left, up, down; the flood and fill
            /// code passes false for all four.
            /// </summary>
            public EmptyBlock(int x, int y, int width, int height, bool extending_Right, bool extending_Left, bool extending_Up, bool extending_Down, Texture2D TileTexture, Color color) {
                m_Block = new Rectangle(x, y, width, height);
                m_Extending_Right = extending_Right;
                m_Extending_Down = extending_Down;
                m_Extending_Left = extending_Left;
                m_Extending_Up = extending_Up;
                m_Texture = TileTexture;
                m_Color = color;
            }
            /// <summary>
            /// Right and Down grow the far edge; Left and Up move the near edge back and grow the
            /// size by the same amount, so the opposite edge stays put. Example: X 100 with width
            /// 0, after Extend(Left, 5), gives X 95 with width 5. A negative distance shrinks the
            /// same edge, and Direction.NULL changes nothing.
            /// </summary>
            public void Extend(Direction direction,int Distance) {
                switch (direction) {
                    case Direction.Right:
                        m_Block.Width += Distance;
                        break;
                    case Direction.Left:
                        m_Block.X -= Distance;
                        m_Block.Width += Distance;
                        break;
                    case Direction.Down:
                        m_Block.Height += Distance;
                        break;
                    case Direction.Up:
                        m_Block.Y -= Distance;
                        m_Block.Height += Distance;
                        break;
                }
            }
            /// <summary>
            /// Grows the block one pixel at a time in each direction flagged at construction, in
            /// the order right, left, down, up. It steps back a pixel when it overlaps any wall
            /// other than TestWall. Each direction's flag is cleared on its first overlap. Walls
            /// touching edge-on do not stop it, since Intersects treats touching rectangles as
            /// apart.
            /// </summary>
            public void GenerateEmptyBlock(Wall TestWall,List<Wall> walls){
                //Right
                while (m_Extending_Right) {
                    Extend(Direction.Right, 1);
                    for (int i = 0; i < walls.Count; i++) {
                        if (walls[i] != TestWall && m_Block.Intersects(walls[i].m_Wall)) {
                            m_Extending_Right = false;
                            Extend(Direction.Right, -1);
                        }
                    }
                }
                //Left
                while (m_Extending_Left) {
                    Extend(Direction.Left, 1);
                    for (int i = 0; i < walls.Count; i++) {
                        if (walls[i] != TestWall && m_Block.Intersects(walls[i].m_Wall)) {
                            m_Extending_Left = false;
                            Extend(Direction.Left, -1);
                        }
                    }
                }
                //Down
                while (m_Extending_Down) {
                    Extend(Direction.Down, 1);
                    for (int i = 0; i < walls.Count; i++) {
                        if (walls[i] != TestWall && m_Block.Intersects(walls[i].m_Wall)) {
                            m_Extending_Down = false;
                            Extend(Direction.Down, -1);
                        }
                    }
                }
                //Up
                while (m_Extending_Up) {
                    Extend(Direction.Up, 1);
                    for (int i = 0; i < walls.Count; i++) {
                        if (walls[i] != TestWall && m_Block.Intersects(walls[i].m_Wall)) {
                            m_Extending_Up = false;
                            Extend(Direction.Up, -1);
                        }
                    }
                }
            }
            /// <summary>
            /// Draws m_Block with the stored texture in opaque black at layer depth 0.01.
            /// </summary>
            public void Draw(SpriteBatch spriteBatch) {
                spriteBatch.Draw(m_Texture, m_Block, null, new Color(0f, 0f, 0f, 1f), 0F, Vector2.Zero, SpriteEffects.None, 0.01F);
            }
        }
        /// <summary>
        /// Pairs one fill texture with the screen position of its top-left corner; Clear disposes
        /// EmptyTexture.
        /// </summary>
        private class emptyDrawPack {
            public Texture2D EmptyTexture;
            public Vector2 Position;

            public emptyDrawPack(Texture2D EmptyTexture, Vector2 Position) {
                this.Position = Position;
                this.EmptyTexture = EmptyTexture;
            }
        }
    }
}
