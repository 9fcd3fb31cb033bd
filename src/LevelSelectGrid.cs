/*
 * Draws and navigates a level-selection grid with one row per difficulty and one column per level,
 * anchored at a fixed corner with 50-pixel cells. The four direction methods move the selection
 * with wraparound, and SelectedDifficulty and SelectedLevel turn the selected cell into a
 * Difficulty and a one-based level number. LoadContent must run before Draw, because it loads the
 * pixel texture and the save progress that every draw reads. Update swaps in the save manager's
 * progress object whenever it changes, and cell tints depend on the current count of logical
 * players.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    class LevelSelectGrid
    {
        #region Fields
        /// <summary>
        /// Four rows match the four difficulty labels in DrawText and the casts of row indices to
        /// Difficulty.
        /// </summary>
        private const int rows = 4;
        private Color lineColor = 
            new Color(Color.White, 150);
        private Color completedLevelColor = 
            new Color(Color.Green, 150);
        private Color lockedLevelColor = 
            new Color(Color.DarkRed, 150);
        private const int upperLeftCornerX = 280;
        private const int upperLeftCornerY = 220;
        private const int boxSize = 50;
        private readonly int columns;
        private int selectedRow = 0;
        private int selectedColumn = 0;
        private StartGameScreen startGameScreen;
        private GameProgress gameProgress;
        private Texture2D pixel;
        #endregion

        #region Initialization
        public Difficulty SelectedDifficulty
        {
            // The row index is cast straight to Difficulty, so row 0 is the first enum value and
            // row 3 the fourth.
            get { return (Difficulty)selectedRow; }
        }

        public int SelectedLevel
        {
            // Columns are zero-based but levels one-based: column 0 is level 1.
            get { return selectedColumn + 1; }
        }

        public LevelSelectGrid(int columns, StartGameScreen startGameScreen)
        {
            this.columns = columns;
            this.startGameScreen = startGameScreen;
        }

        public void LoadContent()
        {
            pixel = startGameScreen.ScreenManager.Game.Content.Load<Texture2D>("Sprites/pixel");
            gameProgress = startGameScreen.SaveManager.GameProgress;
        }
        #endregion

        #region Update and Draw
        public void Update(GameTime gameTime)
        {
            if (gameProgress != startGameScreen.SaveManager.GameProgress)
                gameProgress = startGameScreen.SaveManager.GameProgress;
        }

        public void Down()
        {
            // Wraps around: Down from the last row (3) returns to row 0.
            selectedRow++;
            if (selectedRow >= rows)
                selectedRow = 0;
        }

        public void Up()
        {
            // Up from row 0 wraps to row 3.
            selectedRow--;
            if (selectedRow < 0)
                selectedRow = rows - 1;
        }

        public void Right()
        {
            // Right from the last column wraps to column 0.
            selectedColumn++;
            if (selectedColumn >= columns)
                selectedColumn = 0;
        }

        public void Left()
        {
            // Left from column 0 wraps to the last column.
            selectedColumn--;
            if (selectedColumn < 0)
                selectedColumn = columns - 1;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The order sets the layering: the selection outline is drawn last so it sits on top
            // of the cell fills and labels.
            DrawGrid(gameTime, spriteBatch);
            DrawText(gameTime, spriteBatch);
            DrawSelectedBox(gameTime, spriteBatch);
        }

        private void DrawGrid(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw horizontal lines of the grid
            for (int i = 0; i <= rows; i++)
                spriteBatch.Draw(pixel, new Rectangle(upperLeftCornerX, upperLeftCornerY + boxSize * i, boxSize * columns, 1), lineColor);
            // Draw vertical lines of the grid
            for (int j = 0; j <= columns; j++)
                spriteBatch.Draw(pixel, new Rectangle(upperLeftCornerX + boxSize * j, upperLeftCornerY, 1, rows * boxSize), lineColor);
            
            // Fill in cells for completed levels.
            for (int i = 0; i < rows; i++)
            {
                // Fills are inset by one pixel and are 48 pixels wide so the one-pixel grid lines
                // stay visible.
                for (int j = 0; j < columns; j++)
                {
                    if (gameProgress.GetCompletedLevel(j + 1, startGameScreen.LogicalPlayers.Count, (Difficulty)i))
                        spriteBatch.Draw(pixel, new Rectangle(upperLeftCornerX + 1 + boxSize * j, upperLeftCornerY + 1 + boxSize * i, boxSize - 2, boxSize - 2), completedLevelColor);
                }
            }

            // Fill in cells for locked levels.
            for (int i = 0; i < columns; i++)
            {
                // Here i is the column and j the row, the reverse of the loop above. Because this
                // runs after the completed fills, a cell that is both completed and locked gets
                // the red tint over the green.
                for (int j = 0; j < rows; j++)
                {
                    if (!gameProgress.IsAllowedToPlay(i + 1, startGameScreen.LogicalPlayers.Count, (Difficulty)j))
                        spriteBatch.Draw(pixel, new Rectangle(upperLeftCornerX + 1 + boxSize * i, upperLeftCornerY + 1 + boxSize * j, boxSize - 2, boxSize - 2), lockedLevelColor);
                }
            }
        }

        private void DrawText(GameTime gameTime, SpriteBatch spriteBatch)
        {
            SpriteFont font = startGameScreen.ScreenManager.SmallFont;
            // Draw left text
            spriteBatch.DrawString(font, "Easy", new Vector2(upperLeftCornerX - 150, upperLeftCornerY + 18), Color.White);
            spriteBatch.DrawString(font, "Normal", new Vector2(upperLeftCornerX - 150, upperLeftCornerY + 68), Color.White);
            spriteBatch.DrawString(font, "Hard", new Vector2(upperLeftCornerX - 150, upperLeftCornerY + 118), Color.White);
            spriteBatch.DrawString(font, "Impossible", new Vector2(upperLeftCornerX - 150, upperLeftCornerY + 168), Color.White);
            // Draw column numbers on top
            for (int j = 0; j < columns; j++)
            {
                Vector2 textPosition = new Vector2(upperLeftCornerX + 18 + boxSize * j, upperLeftCornerY - 32);
                // From level 10 on (j > 8) the label has two digits and is shifted 6 pixels left
                // to stay roughly centred in its cell.
                if (j > 8)
                    textPosition.X -= 6;
                spriteBatch.DrawString(font, (j + 1).ToString(), textPosition, Color.White);
                // The second label moves 195 down and 8 left from the number, to upperLeftCornerY
                // + 163, which lies inside the bottom row's cells.
                textPosition += new Vector2(-8, 195);
                spriteBatch.DrawString(font, (j + 1) + "*", textPosition, Color.White);
            }

            string nameOfSelectedLevel = string.Empty;
            // The ref overload may write a text into nameOfSelectedLevel; for an unlocked level
            // that text is replaced by the level's name, and for a locked one it is shown in red.
            bool levelIsUnlocked = gameProgress.IsAllowedToPlay(SelectedLevel, startGameScreen.LogicalPlayers.Count, SelectedDifficulty, ref nameOfSelectedLevel);
            if (levelIsUnlocked)
                nameOfSelectedLevel = Level.GetLevelName(SelectedLevel);
            Color color = levelIsUnlocked ? Color.LightBlue : Color.Red;

            // Half the measured text size is used as the origin, which centres the text on the
            // point (upperLeftCornerX + 250, upperLeftCornerY + 250).
            Vector2 origin = font.MeasureString(nameOfSelectedLevel) / 2f;
            spriteBatch.DrawString(font, nameOfSelectedLevel, new Vector2(upperLeftCornerX + 250, upperLeftCornerY + 250), color, 0f, origin, 1f, SpriteEffects.None, 0f);
        }

        private void DrawSelectedBox(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The outline is four 3-pixel bars (top, left, right, bottom); the -1 offsets centre
            // each bar on the one-pixel grid line under it.
            spriteBatch.Draw(pixel, new Rectangle(upperLeftCornerX + boxSize * selectedColumn, upperLeftCornerY - 1 + boxSize * selectedRow, boxSize, 3), Color.White);
            spriteBatch.Draw(pixel, new Rectangle(upperLeftCornerX - 1 + boxSize * selectedColumn, upperLeftCornerY + boxSize * selectedRow, 3, boxSize), Color.White);
            spriteBatch.Draw(pixel, new Rectangle(upperLeftCornerX - 1 + boxSize * (selectedColumn + 1), upperLeftCornerY + boxSize * selectedRow, 3, boxSize), Color.White);
            spriteBatch.Draw(pixel, new Rectangle(upperLeftCornerX + boxSize * selectedColumn, upperLeftCornerY - 1 + boxSize * (selectedRow + 1), boxSize, 3), Color.White);
        }
        #endregion
    }
}
