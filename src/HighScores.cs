/*
 * Shows a saved high-score table over a tiled background and returns to the menu on a back press.
 * StartState loads the scores, falls back to one placeholder row when there are none, and sorts
 * them. DrawState paints the background, a translucent overlay, a title, six column headers, a
 * rule and one row per entry. Column positions add each header's measured width to a share of the
 * leftover width, and each value except the name is centered under its header.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Balls
{
    public class HighScores : GameState
    {

        /// <summary>
        /// Filled and sorted in StartState, so DrawState needs StartState to have run first; rows
        /// are drawn in array order, rank 1 first.
        /// </summary>
        HighScoreDataPack[] m_HighScores;

        Texture2D PressB;
        public int ControlerSelected;
        public PlayerIndex ControlerIndex;

 
        public HighScores()
        {
            ControlerSelected = 0;
            ControlerIndex = PlayerIndex.One; 
        } 

        public override void StartState(ref Engine GameEngine)
        {
            PressB = GameEngine.Content.Load<Texture2D>("PressB");
            m_HighScores = GameEngine.m_SaveSystem.LoadHighScores();
            // When the save system returns null, one placeholder entry stands in; its name text is
            // matched exactly in DrawHighScores to blank its mode, so both strings must change
            // together.
            if (m_HighScores == null)
            {
                m_HighScores = new HighScoreDataPack[1];
                m_HighScores[0] = new HighScoreDataPack("No High Scores For This Xbox Profile",0,0,0,false);
            }

            //sort our highscores

            int swaps = 0;

            // Bubble sort, highest level first and, for equal levels, higher score first; passes
            // repeat until one makes no swap. For levels 2,5,5 with scores 0,100,300, the first
            // pass moves the 2 to the end (5/100, 5/300, 2), the second swaps the two fives by
            // score, and the third finds nothing to swap. Entries equal on both keys keep their
            // order.
            do
            {
                swaps = 0;
                // Stops at Length - 1 so i + 1 stays in range; with a single entry no comparison
                // runs.
                for (int i = 0; i < m_HighScores.Length - 1; i++)
                {
                    if (m_HighScores[i].LevelReached < m_HighScores[i + 1].LevelReached)
                    {
                        swaps++;
                        // Swapped entries are rebuilt through the copy constructor, so after a
                        // swap the array holds new objects rather than the loaded ones.
                        HighScoreDataPack t = new HighScoreDataPack(m_HighScores[i]);
                        m_HighScores[i] = new HighScoreDataPack(m_HighScores[i + 1]);
                        m_HighScores[i + 1] = t;
                    }
                    else if (m_HighScores[i].LevelReached == m_HighScores[i + 1].LevelReached)
                    {
                        if (m_HighScores[i].Score < m_HighScores[i + 1].Score)
                        {
                            swaps++;
                            HighScoreDataPack t = new HighScoreDataPack(m_HighScores[i]);
                            m_HighScores[i] = new HighScoreDataPack(m_HighScores[i + 1]);
                            m_HighScores[i + 1] = t;
                        }
                    }

                }
            } while (swaps != 0);

        }

        public override void ProcessInput(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {
                // Any pad's B or Back, or Backspace or Escape on the keyboard, goes to a new
                // MenuState. Held state is tested, not a fresh press, so a button already down
                // when this screen opens counts too.
                if (GameEngine.m_One_GamepadState.IsButtonDown(Buttons.B) ||
                    GameEngine.m_One_GamepadState.IsButtonDown(Buttons.Back) ||
                    GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.B) ||
                    GameEngine.m_Two_GamepadState.IsButtonDown(Buttons.Back) ||
                    GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.B) ||
                    GameEngine.m_Three_GamepadState.IsButtonDown(Buttons.Back) ||
                    GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.B) ||
                    GameEngine.m_Four_GamepadState.IsButtonDown(Buttons.Back) ||
                    GameEngine.m_KeyboardState.IsKeyDown(Keys.Back) ||
                    GameEngine.m_KeyboardState.IsKeyDown(Keys.Escape)
                    )
                {
                    GameEngine.m_SoundSystem.PlayMenuEnter();
                    GameEngine.m_GameStateManager.SetState(new MenuState(), GameEngine);
                }
        }

        public override void DrawBuyMe(ref Engine GameEngine)
        {
            // The prompt sits 10% of the width from the left and 7.4% of the height plus its
            // unscaled height above the bottom: at 1280x720 that is x 128 and y 667 minus the
            // texture height. It is drawn at 0.96 scale.
            int MenuGap = (int)(GameEngine.m_ScreenWidth * 0.1f);

            int MenuGapY = (int)(GameEngine.m_ScreenHeight * 0.074f);

            GameEngine.m_SpriteBatch.Draw(PressB, new Vector2(MenuGap, GameEngine.m_ScreenHeight - MenuGapY - PressB.Bounds.Height), PressB.Bounds, Color.White, 0, Vector2.Zero, 0.96f, SpriteEffects.None, 1.0f);
        }

        public override void DrawState(ref Engine GameEngine, GameTime gameTime, bool Paused)
        {
            DrawBackGround(GameEngine);
            DrawHighScores(GameEngine);
        }

        private void DrawHighScores(Engine GameEngine)
        {
            // Called here on every draw, so the prompt also shows outside trial mode; in trial
            // mode the manager draws it a second time.
            DrawBuyMe(ref GameEngine);
            // Left and Top are 10% margins, 128 and 72 at 1280x720; the title sits at half of Top
            // and the header row at 1.7 times Top.
            int Left = (int)(GameEngine.m_ScreenWidth * 0.1);
            int Top = (int)(GameEngine.m_ScreenHeight * 0.1);




            SpriteFont font = GameEngine.Content.Load<SpriteFont>("Fonts//HighScoreTittle");

            Texture2D blank = GameEngine.Content.Load<Texture2D>("Sprites//Blank");

            Color HeaderColor = new Color(90, 90, 110, 100);

            // Translucent grey-blue tint over the whole screen, drawn after the background.
            GameEngine.m_SpriteBatch.Draw(blank, new Rectangle(0, 0, GameEngine.m_ScreenWidth, GameEngine.m_ScreenHeight), blank.Bounds, HeaderColor, 0, Vector2.Zero, SpriteEffects.None, 0.5f);


            SpriteFont Title = GameEngine.Content.Load<SpriteFont>("Fonts//HighScoreTittleBIG");
            float width = Title.MeasureString("High Scores").X;
            GameEngine.m_SpriteBatch.DrawString(Title, "High Scores", new Vector2((GameEngine.m_ScreenWidth/2) - width / 2, Top/2), Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);


            float ColumnsStartY = Top * 1.7f;
            int ColumnsStartX = Left;
            float X = 0;
            float Y = 0;

            int Tablemax = GameEngine.m_ScreenWidth - Left * 2;

            string RankString = "Rank";
            string NameString = "Name";
            string LevelString = "Level";
            string ScoreString = "Score";
            string RestartsString = "Restarts";
            string ModeString = "Mode";

            float RankOffSet = font.MeasureString(RankString).X;
            float NameOffSet = font.MeasureString(NameString).X;
            float ModeOffSet = font.MeasureString(ModeString).X;
            float LevelOffSet = font.MeasureString(LevelString).X;
            float ScoreOffSet = font.MeasureString(ScoreString).X;
            float RestartsOffSet = font.MeasureString(RestartsString).X;

            // All six header words are measured as one string and subtracted from the table width,
            // and a quarter of what is left, r, is the gap unit. With a 1024-wide table and 400
            // pixels of text, r is 156.
            float remainingTableSpace = Tablemax - font.MeasureString(RankString + NameString + LevelString + ScoreString + RestartsString + ModeString).X;

            remainingTableSpace /= 4;

            Color fontColor = Color.Black;

            Vector2 RankPos = new Vector2(ColumnsStartX, ColumnsStartY); 
            
            
            // Each X += adds the previous header's width and a gap to a running offset, so every
            // column depends on all those before it and these lines must stay in order. Columns
            // run Rank, Name, Mode, Level, Score, Restarts, with gaps of r/4, 3r, r/2, 2r/5 and
            // 2r/5 after the first five.
            Vector2 NamePos = new Vector2(ColumnsStartX + (X += font.MeasureString(RankString).X + remainingTableSpace / 4), ColumnsStartY);
            Vector2 ModePos = new Vector2(ColumnsStartX + (X += font.MeasureString(NameString).X + remainingTableSpace + (remainingTableSpace / 2) * 2 + remainingTableSpace), ColumnsStartY);
            Vector2 LevelPos = new Vector2(ColumnsStartX + (X += font.MeasureString(ModeString).X + (remainingTableSpace / 4) * 2), ColumnsStartY);
            Vector2 ScorePos = new Vector2(ColumnsStartX + (X += font.MeasureString(LevelString).X + (remainingTableSpace / 5) * 2), ColumnsStartY);
            Vector2 RestartsPos = new Vector2(ColumnsStartX + (X += font.MeasureString(ScoreString).X + (remainingTableSpace / 5) * 2), ColumnsStartY);

            GameEngine.m_SpriteBatch.DrawString(font, RankString, RankPos, fontColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            
            GameEngine.m_SpriteBatch.DrawString(font, ModeString, ModePos, fontColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            
            GameEngine.m_SpriteBatch.DrawString(font, NameString, NamePos, fontColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            GameEngine.m_SpriteBatch.DrawString(font, LevelString, LevelPos, fontColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            GameEngine.m_SpriteBatch.DrawString(font, ScoreString, ScorePos, fontColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            GameEngine.m_SpriteBatch.DrawString(font, RestartsString, RestartsPos, fontColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

            // The rule starts Gap pixels below the header text's measured height; it is 4 pixels
            // tall and runs from x -10 to twice the screen width, crossing the full screen.
            float lineY = ColumnsStartY + font.MeasureString(RankString + LevelString + ScoreString + RestartsString).Y;

            float Gap = 4;

            float LineVerticalPos = lineY + Gap;

            Color LineColor = Color.Black;

            GameEngine.m_SpriteBatch.Draw(blank, new Rectangle(-10, (int)LineVerticalPos, GameEngine.m_ScreenWidth * 2, 4), new Rectangle(0, 0, 0, 0), LineColor, 0, Vector2.Zero, SpriteEffects.None, 1.0f);

            SpriteFont smallFont = GameEngine.Content.Load<SpriteFont>("Fonts//HighScoreScores");

            // Row height is a sample string's height in the row font plus 5 pixels.
            int LineY = 5 + (int)smallFont.MeasureString("Ts23?>:").Y;

            int pos = 0;

            // The first row starts just under the rule: header bottom plus Gap plus the rule's 4
            // pixels.
            int LastLineY = (int)lineY + (int)Gap + 4;

            Color DarkColor = Color.Black;

            for (int i = 0; i < m_HighScores.Length; i++)
            {
                // Row i sits i row-heights below the first: with a row height of 30 and a first
                // row at 160, row 2 is at 220.
                pos = LineY * i + LastLineY;

                string rank = (i+1).ToString() + ".";
                string NameText = m_HighScores[i].Name;
                string ModeText = "";
                if (!m_HighScores[i].Mode)
                {
                    ModeText = "Domination";
                }
                else
                {
                    ModeText = "Isolation";
                }
                // The placeholder row from StartState gets an empty mode cell.
                if (m_HighScores[i].Name == "No High Scores For This Xbox Profile")
                {
                    ModeText = "";
                }

                string LevelText = m_HighScores[i].LevelReached.ToString();
                string ScoreText = m_HighScores[i].Score.ToString();
                string RestartsText = m_HighScores[i].Restarts.ToString();

                // Each value is centered under its header: half the header width in the header
                // font minus half the value width in the row font. A header 80 wide over a value
                // 20 wide gives 30; a value wider than its header gives a negative offset and
                // spills left. Names are left-aligned at NamePos instead.
                float centreHighScoreRank = (RankOffSet / 2) - (smallFont.MeasureString(rank).X / 2);
                float centreHighScoreMode = (ModeOffSet / 2) - (smallFont.MeasureString(ModeText).X / 2);
                float centreHighScoreLevel = (LevelOffSet / 2) - (smallFont.MeasureString(LevelText).X / 2);
                float centreHighScoreScore = (ScoreOffSet / 2) - (smallFont.MeasureString(ScoreText).X / 2);
                float centreHighScoreRestarts = (RestartsOffSet / 2) - (smallFont.MeasureString(RestartsText).X / 2);

                GameEngine.m_SpriteBatch.DrawString(smallFont, rank, new Vector2(centreHighScoreRank + RankPos.X, pos), DarkColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
                GameEngine.m_SpriteBatch.DrawString(smallFont, NameText, new Vector2(NamePos.X, pos), DarkColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
                GameEngine.m_SpriteBatch.DrawString(smallFont, ModeText, new Vector2(centreHighScoreMode + ModePos.X, pos), DarkColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

                GameEngine.m_SpriteBatch.DrawString(smallFont, LevelText, new Vector2(centreHighScoreLevel + LevelPos.X, pos), DarkColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
                GameEngine.m_SpriteBatch.DrawString(smallFont, ScoreText, new Vector2(centreHighScoreScore + ScorePos.X, pos), DarkColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
                GameEngine.m_SpriteBatch.DrawString(smallFont, RestartsText, new Vector2(centreHighScoreRestarts + RestartsPos.X, pos), DarkColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            }


        }

        /// <summary>
        /// Tiles a 15 by 15 grid from the screen corner, then draws the splash image centered, at
        /// alpha 120 of 255 and depth 0.05.
        /// </summary>
        private void DrawBackGround(Engine GameEngine)
        {
            Texture2D s = GameEngine.Content.Load<Texture2D>("Sprites//Tile (1)");
            for (int i = 0; i < 15; i++)
            {
                for (int i2 = 0; i2 < 15; i2++)
                {
                    GameEngine.m_SpriteBatch.Draw(s, new Rectangle(i * s.Width, i2 * s.Height, s.Width, s.Height), new Rectangle(0, 0, s.Width, s.Height), Color.White);
                }
            }


            Texture2D Splash = GameEngine.Content.Load<Texture2D>("Sprites//BackSplash");

            Vector2 center = new Vector2(GameEngine.m_ScreenWidth / 2 - Splash.Width / 2, GameEngine.m_ScreenHeight / 2 - Splash.Height / 2);

            GameEngine.m_SpriteBatch.Draw(Splash, center, Splash.Bounds, new Color(255, 255, 255, 120), 0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.05f);




        }

        public override void UpdateState(ref Engine GameEngine, GameTime gameTime)
        {

        }

        public override void ExitState(ref Engine GameEngine)
        {

        }
    }
}
