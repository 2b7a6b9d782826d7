/*
 * Builds the balls for a numbered level: each level change resets the given WallManager to the
 * screen size, then GenerateLevel adds balls whose count, speed and start position follow from
 * m_CurrentLevel and one shared Random, and sets the manager's lives. ResetLevel replays the
 * current level, SetLevel jumps to any level, and AdvanceLevel moves up one level and, in trial
 * mode, reports when the limit is passed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
namespace Balls
{
    class LevelManager
    {
        #region Fields
        public int m_CurrentLevel;
        private Random m_Rand;
        int m_ScreenWidth;
        int m_ScreenHeight;
        Texture2D m_BallTexture;
        
        private int SessionID;
        #endregion
        #region Constructor

        public LevelManager(int ScreenWidth, int ScreenHeight, Texture2D texture)
        {
            m_CurrentLevel = 0;
            m_Rand = new Random();
            m_ScreenWidth = ScreenWidth;
            m_ScreenHeight = ScreenHeight;
            m_BallTexture = texture;
        }

        #endregion
        #region Draw Methods

        public void DrawEndLevel()
        {
        }

        #endregion
        #region Generate Method 

        // Generates the level 
        private void GenerateLevel(WallManager wallManager)
        {
            // Generates the position
            int screenedge = (int)(m_ScreenWidth * 0.07);
            // The bottom margin is 7% plus the 15% added below; for a 480-high screen that is 33 +
            // 72 = 105 pixels.
            int ScreenBottomEdge = (int)(m_ScreenHeight * 0.07);


            float PercentageOfScreenThatArentTheWalls = 0.15f;
            ScreenBottomEdge += (int)(m_ScreenHeight * PercentageOfScreenThatArentTheWalls);
            #region Generating the amount of Balls

            // Generates the amount of Balls
            int AmountOfBalls = 0;

            if (m_CurrentLevel % 2 == 0)
            {
                AmountOfBalls = m_CurrentLevel;
            }
            else
            {
                AmountOfBalls = m_CurrentLevel;
            }

            // Level 0 or 1 gives one ball; level 2 gives (int)1.05 + 1 = 2, level 3 gives
            // (int)1.58 + 1 = 2, and level 4 gives (int)2.1 + 1 = 3.
            AmountOfBalls = (int)(m_CurrentLevel / 1.9f);
            AmountOfBalls += 1;

            #endregion
            #region Generating The Speed and Placing the Balls
               
            int distanceFromEact = 50;
            for (int i = 0; i < AmountOfBalls; i++)
            {

                float XVel = 0;
               float YVel = 0;
               // True when the previous level had the same ball count, as for level 3; such levels
               // get 1.8 to 2.8 per axis, while a level that has just gained a ball, like level 2,
               // gets 0.9 to 2.4. Level 0 also takes this branch, since (int)(-1 / 1.9f) truncates
               // to 0.
               if (((int)((m_CurrentLevel - 1) / 1.9f)) == (int)(m_CurrentLevel / 1.9f))
               {

                   XVel = (float)(m_Rand.NextDouble()) + 1 + 0.8f;
                   YVel = (float)(m_Rand.NextDouble()) + 1 + 0.8f;
               }
               else
               {
                   // Generates The Speed
                   XVel = (float)(m_Rand.NextDouble()) + ((float)(m_Rand.NextDouble()) / 2) + 0.9f;
                    YVel = (float)(m_Rand.NextDouble()) + ((float)(m_Rand.NextDouble()) / 2) + 0.9f;
               }
                            
              int VelDirection = m_Rand.Next(2);
              if (VelDirection == 1)
              {
                 XVel = -XVel;
              }
              VelDirection = m_Rand.Next(2);
              if (VelDirection == 1)
              {
                 YVel = -YVel;
              }
              
                // X falls in [edge + 34, width - edge - 67] and Y in [100, height - bottom margin
                // - 51]; at 800 by 480 that is X 90 to 677 and Y 100 to 324. Random.Next throws on
                // a negative bound, so the screen must be larger than these margins.
                wallManager.Add(new Ball(
                new Vector2(
                    m_Rand.Next(m_ScreenWidth - (screenedge * 2) - (distanceFromEact * 2)) + screenedge + distanceFromEact - (distanceFromEact / 3),
                    m_Rand.Next(m_ScreenHeight - ScreenBottomEdge- (distanceFromEact*3)) + (distanceFromEact * 2)),
                new Vector2(
                    m_Rand.Next(3) + 1
                    ),
                    new Vector2(XVel, YVel),
                    new Rectangle(0, 0, 18, 18), m_BallTexture,
                    Color.White,
                    59639));
               
            }
            #endregion
            
            // Lives are one more than the balls placed, so level 2's two balls give 3 lives.
            wallManager.m_LivesLeft = AmountOfBalls + 1;
        }

        #endregion
        #region Change Methods

        public void ResetLevel(WallManager wallManager)
        {
            wallManager.Reset(m_ScreenWidth, m_ScreenHeight);
            GenerateLevel(wallManager);
        }

        /// <summary>
        /// Returns true only in trial mode when leaving a level above 4, for example going from 5
        /// to 6; that new level is still generated. Every other path returns false.
        /// </summary>
        public bool AdvanceLevel(WallManager wallManager, Engine GameEngine)
        {
            if (!Guide.IsTrialMode)
            {
                m_CurrentLevel++;
                wallManager.Reset(m_ScreenWidth, m_ScreenHeight);
                GenerateLevel(wallManager);
                return false;
            }
            if (Guide.IsTrialMode)
            {
                if (m_CurrentLevel <= 4)
                {
                    
                    m_CurrentLevel++;
                    wallManager.Reset(m_ScreenWidth, m_ScreenHeight);
                    GenerateLevel(wallManager);
                }
                else
                {
                    m_CurrentLevel++;
                    wallManager.Reset(m_ScreenWidth, m_ScreenHeight);
                    GenerateLevel(wallManager);
                    return true;
                }
            }
            return false;
        }



        public void SetLevel(WallManager wallManager, int Level)
        {
            m_CurrentLevel = Level;
            wallManager.Reset(m_ScreenWidth, m_ScreenHeight);
            GenerateLevel(wallManager);
        }
        #endregion
    }
}
