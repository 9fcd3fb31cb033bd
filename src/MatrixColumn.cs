/*
 * Animates one vertical strip of characters for a falling-text backdrop. The constructor fills one
 * character per screen row, either cycling through the given text with random case or picking
 * random printable characters, and ends the strip with a space. Update periodically shifts the
 * strip down one row and randomly flashes single rows to full alpha. Draw fades flashed rows back
 * a step on each call while drawing the rows from top to bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MagneticWars
{
    class MatrixColumn
    {
        string column;
        Color[] color;
        Random random;
        TimeSpan switchTimer;
        TimeSpan switchSpan;
        SpriteFont font;
        float offsetX;
        float stringHeight;
        MatrixScreen matrixScreen;

        public MatrixColumn(string text, SpriteFont font, float offsetX, Random random, bool randomChars)
        {
            this.random = random;
            this.font = font;

            // Each column gets its own shift interval, between 0.02 and 0.62 seconds, so the
            // columns move out of step.
            switchSpan = TimeSpan.FromSeconds(0.02 + 0.6 * random.NextDouble());
            this.offsetX = offsetX;
            stringHeight = font.MeasureString("A").Y;
            int rows = (int)(MainGame.TargetResolutionHeight / stringHeight);

            color = new Color[rows];

            //Build column string from text input, ending with a space
            int charIndex = 0;
            for (int i = 0; i < rows; i++)
            {
                if (i < rows - 1)
                {
                    if(!randomChars)
                    {
                        if (random.NextDouble() > 0.5)
                            column += text[charIndex].ToString().ToLower();
                        else
                            column += text[charIndex];
                    }
                    else
                    {
                        // 33 + (int)(93 * [0,1)) gives codes 33 to 125, all visible ASCII
                        // characters.
                        column += Convert.ToChar(33 + (int)(93 * random.NextDouble()));
                    }
                        

                    charIndex++;
                    if (charIndex == text.Length)
                        charIndex = 0;
                }
                else
                    column += " ";

                // Red and blue are fixed at 255 and green is random. The base alpha of 60 is the
                // level that flashes fade back toward.
                color[i].G = (byte)(255 * random.NextDouble());
                color[i].R = 255;
                color[i].B = 255;
                color[i].A = 60;
            }
        }

        public void Update(GameTime gameTime)
        {
            switchTimer += gameTime.ElapsedGameTime;
            if (switchTimer > switchSpan)
            {
                //Switch a letter in string
                switchTimer = TimeSpan.Zero;

                // Moves the last character to the front with random case and drops it from the
                // end. The length stays equal to the number of rows, so each character index still
                // matches a colour entry and the trailing space travels down the strip.
                if (random.NextDouble() > 0.5)
                    column = column[column.Length - 1].ToString().ToUpper() + column;
                else
                    column = column[column.Length - 1].ToString().ToLower() + column;

                column = column.Remove(column.Length - 1, 1);
            }
            if (random.NextDouble() > 0.8)
            {
                // The colours belong to fixed rows rather than to characters, so a flash stays at
                // one screen height while the text scrolls through it.
                color[random.Next(0, color.Length)].A = 255;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 position = new Vector2(offsetX, 0);
            for (int i = 0; i < column.Length; i++)
            {
                // The fade happens during drawing, so it runs once per frame: a flash steps 255,
                // 249, ... down to 63, then to 57, and stops there.
                if (color[i].A > 60)
                    color[i].A -= 6;
                spriteBatch.DrawString(font, column[i].ToString(), position, color[i]);
                position.Y += stringHeight;
            } 
        }
    }
}
