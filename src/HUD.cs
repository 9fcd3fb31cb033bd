/*
 * Draws each logical player's health, score and multiplier in three rows near the top of the
 * screen, or a respawn prompt when that player's values are hidden. A value that changed since the
 * previous Draw pops for the next six draws. While popping it is drawn in the player's full colour
 * with a small scale pulse instead of the translucent colour. Previous values are stored at the
 * end of each player's pass, so each Draw compares against what the last one saw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class HUD
    {
        private const string healthLabel = "Health: ";
        private const string scoreLabel = "Score: ";
        private const string multiplierLabel = "Multiplier: ";
        private const string press = "Press ";
        private const string A = "A ";
        private const string respawn = "to respawn";
        GameplayScreen screen;
        LogicalPlayer[] logicalPlayers;
        SpriteFont font;
        /// <summary>
        /// Values seen in the previous Draw, compared with the current ones to start a pop.
        /// </summary>
        int[] previousMultiplier;
        int[] previousScore;
        float[] previousHealth;
        /// <summary>
        /// Pop frames left per player: column 0 is health, 1 score, 2 multiplier.
        /// </summary>
        int[,] frameCounter;
        /// <summary>
        /// Player colours at alpha 190, used when a value is not popping.
        /// </summary>
        Color[] playerColor;
        readonly Color textColor = new Color(Color.White, (byte)190);
        Vector2 healthLabelSize;
        Vector2 scoreLabelSize;
        Vector2 multiplierLabelSize;

        public HUD(GameplayScreen screen)
        {
            this.screen = screen;
            logicalPlayers = screen.LogicalPlayers;
            font = screen.ScreenManager.SmallFont;
            previousHealth = new float[logicalPlayers.Length];
            previousScore = new int[logicalPlayers.Length];
            previousMultiplier = new int[logicalPlayers.Length];
            playerColor = new Color[logicalPlayers.Length];
            for (int i = 0; i < logicalPlayers.Length; i++)
            {
                previousHealth[i] = logicalPlayers[i].Health;
                previousScore[i] = logicalPlayers[i].Score;
                previousMultiplier[i] = logicalPlayers[i].Multiplier;
                playerColor[i] = new Color(logicalPlayers[i].Color, (byte)190);
            }
            frameCounter = new int[logicalPlayers.Length, 3];
            // Label widths are measured once. Value widths change with their text and are measured
            // on each Draw.
            healthLabelSize = font.MeasureString(healthLabel);
            scoreLabelSize = font.MeasureString(scoreLabel);
            multiplierLabelSize = font.MeasureString(multiplierLabel);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < logicalPlayers.Length; i++)
            {
                if (DrawScore(logicalPlayers[i]))
                {
                    // Health shows up to two decimals, so 7.5 appears as 7.5 and 10 as 10.
                    string tempHealth = logicalPlayers[i].Health.ToString("0.##");
                    string tempScore = logicalPlayers[i].Score.ToString();
                    string tempMultiplier = logicalPlayers[i].Multiplier.ToString() + "x";

                    float labelX;
                    // Player 0 is left-aligned at x 130. Every other player is right-aligned so
                    // that the widest row ends 132 pixels from the right edge.
                    if (i == 0) labelX = 130;
                    else labelX = MainGame.TargetResolutionWidth - 132 -
                        Math.Max(healthLabelSize.X + font.MeasureString(tempHealth).X,
                        Math.Max(scoreLabelSize.X + font.MeasureString(tempScore).X,
                        multiplierLabelSize.X + font.MeasureString(tempMultiplier).X));

                    Vector2 position = new Vector2(labelX, 72);
                    spriteBatch.DrawString(font, healthLabel, position, textColor);
                    position.X += healthLabelSize.X;
                    // A change restarts the pop at 6, and the counter then drops by one per draw.
                    if (previousHealth[i] != logicalPlayers[i].Health) frameCounter[i, 0] = 6;
                    if (frameCounter[i, 0] != 0)
                    {
                        // Scale is 1 + 0.1·sin(f·π/7) for f from 6 down to 1: about 1.04 at 6,
                        // 1.10 at 4 and 3, 1.04 again at 1, then plain.
                        float scale = 1 + 0.1f * (float)Math.Sin(frameCounter[i, 0] * Math.PI / 7d);
                        spriteBatch.DrawString(font, tempHealth, position, logicalPlayers[i].Color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                        frameCounter[i, 0]--;
                    }
                    else
                    {
                        spriteBatch.DrawString(font, tempHealth, position, playerColor[i]);
                    }

                    // Rows sit 19 pixels apart, at y 72, 91 and 110.
                    position = new Vector2(labelX, 91);
                    spriteBatch.DrawString(font, scoreLabel, position, textColor);
                    position.X += scoreLabelSize.X;
                    if (previousScore[i] != logicalPlayers[i].Score) frameCounter[i, 1] = 6;
                    if (frameCounter[i, 1] != 0)
                    {
                        float scale = 1 + 0.1f * (float)Math.Sin(frameCounter[i, 1] * Math.PI / 7d);
                        spriteBatch.DrawString(font, tempScore, position, logicalPlayers[i].Color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                        frameCounter[i, 1]--;
                    }
                    else
                    {
                        spriteBatch.DrawString(font, tempScore, position, playerColor[i]);
                    }

                    position = new Vector2(labelX, 110);
                    spriteBatch.DrawString(font, multiplierLabel, position, textColor);
                    position.X += multiplierLabelSize.X;
                    if (previousMultiplier[i] != logicalPlayers[i].Multiplier) frameCounter[i, 2] = 6;
                    if (frameCounter[i, 2] != 0)
                    {
                        float scale = 1 + 0.1f * (float)Math.Sin(frameCounter[i, 2] * Math.PI / 7d);
                        spriteBatch.DrawString(font, tempMultiplier, position, logicalPlayers[i].Color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                        frameCounter[i, 2]--;
                    }
                    else
                    {
                        spriteBatch.DrawString(font, tempMultiplier, position, playerColor[i]);
                    }
                }
                else // Draw "Press (A) to respawn"
                {
                    // The prompt shows only if some player has at least 2 health. A hidden player
                    // has none, so in effect this checks the others.
                    bool drawRespawnHelp = false;
                    foreach (LogicalPlayer player in logicalPlayers)
                    {
                        if (player.Health >= 2f)
                        {
                            drawRespawnHelp = true;
                            break;
                        }
                    }
                    if (drawRespawnHelp)
                    {
                        // Player 0 uses the left position, and every other player uses a fixed x
                        // of 896.
                        Vector2 position = i == 0 ? new Vector2(130, 72) : new Vector2(896, 72);
                        spriteBatch.DrawString(font, press, position, textColor);
                        position.X += font.MeasureString(press).X;
                        spriteBatch.DrawString(font, A, position, logicalPlayers[i].Color);
                        position.X += font.MeasureString(A).X;
                        spriteBatch.DrawString(font, respawn, position, textColor);
                    }
                }

                // Stored even when the values were hidden, so changes seen while hidden do not pop
                // later.
                previousHealth[i] = logicalPlayers[i].Health;
                previousScore[i] = logicalPlayers[i].Score;
                previousMultiplier[i] = logicalPlayers[i].Multiplier;
            }
        }

        private bool DrawScore(LogicalPlayer logicalPlayer)
        {
            // Values show in single player, for a living player, and for everyone once the game is
            // over or the level is completed.
            return logicalPlayers.Length <= 1 || logicalPlayer.Health > 0 ||
                screen.ScreenManager.GameState == GameState.GameOver ||
                screen.ScreenManager.GameState == GameState.LevelCompleted;
        }
    }
}
