/*
 * Builds a grid of GridRectangle cells and animates their colours. Activate and DeActivate start
 * three-second transitions in which cells switch on or off at random; once fully active, Update
 * runs the pattern picked by theme each frame: a column sweep, random recolouring, a sweep with
 * scattered fill, or a fixed boss image. While the grid is active or changing state, Update first
 * resets every cell's alpha from its distance to the nearest player, and the pattern then changes
 * only RGB (or adds to alpha). GameOver overrides all of this: it paints a lettered image, reveals
 * it two columns at a time, then makes it flicker and fade.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MagneticWars
{
    class RectangleGrid
    {
        #region Fields

        /// <summary>
        /// Stored row-major: the cell at column x, row y is at index x + y * numberOfRectanglesX,
        /// which every pattern relies on.
        /// </summary>
        List<GridRectangle> rectangles;

        /// <summary>
        /// Selects the active pattern; Update acts only on 1 to 4.
        /// </summary>
        public int theme;
        int numberOfRectanglesX;
        int numberOfRectanglesY;
        Random random;
        /// <summary>
        /// In RandomBlindsUpdate, holds the previous sweep's target colour, which scatters back
        /// into columns the bar has not yet reached.
        /// </summary>
        Color color;
        Color nextColor;

        /// <summary>
        /// Sweep position: the column of the white bar, or the column pair and row being revealed
        /// after game over.
        /// </summary>
        int currentRow;
        int currentColumn;

        /// <summary>
        /// Frames left before the next sweep starts; it counts down only while no sweep is running.
        /// </summary>
        int designClock;
        /// <summary>
        /// Frames left until the next sweep step, or until a random recolouring phase ends.
        /// </summary>
        int switchClock;

        bool switching;

        GameplayScreen screen;

        public bool active;
        public bool boss;

        /// <summary>
        /// True during the three-second fade-in; active becomes true only when it ends.
        /// </summary>
        bool activate;
        bool deactivate;

        bool gameover;
        /// <summary>
        /// 0 before game over, 1 while the image is being revealed, 2 once it is fully shown and
        /// flickering.
        /// </summary>
        int gameoverState;

        /// <summary>
        /// Time since GameOver; after 7 seconds the image starts fading.
        /// </summary>
        TimeSpan gameOverClock;
        TimeSpan activationTime;
        TimeSpan deActivationTime;

        #endregion

        #region Initialization

        /// <summary>
        /// With a target width of 1280, upperLeftPositionX 40, rectangleWidth 30 and xDist 10, the
        /// grid gets (1280 - 80) / 40 = 30 columns. Integer division drops any leftover space, and
        /// the same margin is kept on both sides.
        /// </summary>
        public RectangleGrid(int upperLeftPositionX, int upperLeftPositionY,
            int rectangleWidth, int rectangleHeight, int xDist, int yDist, GameplayScreen screen)
        {
            theme = 1;
            this.screen = screen;

            active = false;
            activate = false;
            deactivate = false;

            gameover = false;
            gameoverState = 0;

            activationTime = TimeSpan.FromSeconds(3);
            deActivationTime = TimeSpan.FromSeconds(3);

            switching = false;

            random = new Random();

            rectangles = new List<GridRectangle>();

            // This generates the different rectangles according to the parameters
            numberOfRectanglesX = (MainGame.TargetResolutionWidth - 2 * upperLeftPositionX) / (rectangleWidth + xDist);
            numberOfRectanglesY = (MainGame.TargetResolutionHeight - 2 * upperLeftPositionY) / (rectangleHeight + yDist);

            // NextDouble is below 1, so each channel falls between 0 and 254.
            nextColor = new Color((byte)(255 * random.NextDouble()), (byte)(255 * random.NextDouble()), (byte)(255 * random.NextDouble()));
            color = nextColor;

            for (int y = 0; y < numberOfRectanglesY; y++)
            {
                for (int x = 0; x < numberOfRectanglesX; x++)
                {
                    Rectangle newRect =
                        new Rectangle(upperLeftPositionX + x * (rectangleWidth + xDist),
                            upperLeftPositionY + y * (rectangleHeight + yDist),
                            rectangleWidth,
                            rectangleHeight);

                    // Every cell starts with the same colour and stays inactive, so nothing is
                    // drawn until activation.
                    rectangles.Add(new GridRectangle(newRect, color, screen));
                }
            }

        }

        #endregion

        #region Updating

        /// <summary>
        /// Ignored while fully active or after game over. A call during an ongoing fade-in is not
        /// blocked, so it restarts both timers.
        /// </summary>
        public void Activate(int new_theme)
        {
            if (!active && !gameover)
            {
                activate = true;
                theme = new_theme;

                activationTime = TimeSpan.FromSeconds(3);
                deActivationTime = TimeSpan.FromSeconds(3);

                if (theme == 1)
                {
                    // Starting one column past the right edge makes the first sweep step, which
                    // decrements first, paint the last column.
                    currentColumn = numberOfRectanglesX;
                    designClock = 50;
                }
                if (theme == 2)
                {
                    currentColumn = numberOfRectanglesX - 1;
                    designClock = 50;
                }
                if (theme == 3)
                {
                    currentColumn = numberOfRectanglesX;
                    designClock = 50;
                }
                if (theme == 4)
                {
                    // The boss image is painted right away, so it is already visible while the
                    // cells fade in.
                    designClock = 50;
                    BossInit();
                    boss = true;
                }
            }
        }

        /// <summary>
        /// Clears every transition flag and hides all cells. Update's proximity block then stops
        /// running, and the alpha values set by GameOverInit stay in place.
        /// </summary>
        public void GameOver()
        {
            activate = false;
            deactivate = false;
            active = false;

            foreach (GridRectangle square in rectangles)
            {
                square.active = false;
            }

            GameOverInit();

            gameoverState = 1;
            gameover = true;

            gameOverClock = TimeSpan.Zero;
        }

        /// <summary>
        /// Takes effect only once the grid is fully active; during a fade-in the call is dropped.
        /// </summary>
        public void DeActivate()
        {
            if (active)
            {
                deactivate = true;
            }
        }

        public void Update(GameTime gameTime)
        {
            // Runs before any pattern, so patterns work on freshly computed alpha values and only
            // change RGB or add to alpha.
            if (active || activate || deactivate)
            {
                //update alphas corresponding to player proximity
                List<Player> activePlayers = screen.Players;
                
                for(int i=0; i<rectangles.Count; i++)
                {
                    GridRectangle rect = rectangles[i];
                    rect.color.A=0;
                    Vector2 position = new Vector2(rect.drawbox.X + rect.drawbox.Width / 2, rect.drawbox.Y + rect.drawbox.Height / 2);
                    // Starts at length sqrt(1280² + 720²) ≈ 1468.6. With no players it stays
                    // there, and the alpha clamps to 160.
                    Vector2 minimum=new Vector2(1280f,720f);


                    Vector2 diff;
                    foreach (Player player in activePlayers)
                    {
                        diff = player.Position - position;
                        // Keeps the offset to the nearest player; only its length is used.
                        if (diff.Length() < minimum.Length())
                        {
                            minimum = diff;
                        }
                    }

                    // Alpha rises with distance: 0 gives 20, 400 gives 20 + 70 = 90, and 800 or
                    // more gives 160. Cells near a player are therefore more transparent.
                    rect.color.A = (byte)Math.Min(160, 20 + 140 * minimum.Length() / 800);

                  
                }


            }

            // Each frame every cell has a 3% chance to switch on. At 60 frames per second, about
            // 0.97^180 ≈ 0.4% of cells are still off when the timer forces all of them on.
            if (activate)
            {
                activationTime -= gameTime.ElapsedGameTime;
                if (activationTime <= TimeSpan.Zero)
                {
                    activate = false;
                    active = true;

                    foreach (GridRectangle square in rectangles)
                    {
                        square.active = true;
                    }
                }

                foreach (GridRectangle square in rectangles)
                {
                    if (random.NextDouble() > 0.97)
                    {
                        square.active = true;
                    }
                }




            }
            else if (deactivate)
            {
                deActivationTime -= gameTime.ElapsedGameTime;
                if (deActivationTime <= TimeSpan.Zero)
                {
                    active = false;
                    deactivate = false;

                    foreach (GridRectangle square in rectangles)
                    {
                        square.active = false;
                    }
                }

                foreach (GridRectangle square in rectangles)
                {
                    if (random.NextDouble() > 0.97)
                    {
                        square.active = false;
                    }
                }
            }
            else if (active)
            {
                if (theme == 1)
                {
                    BlindsUpdate();
                }
                else if (theme == 2)
                {
                    RandomSwitchUpdate();
                }
                else if (theme == 3)
                {
                    RandomBlindsUpdate();
                }
                else if (theme == 4)
                {
                    BossUpdate();
                }
            }

            // Runs outside the chain above. Once 7 seconds have passed, the fade and the state-2
            // flicker both run every frame.
            if (gameover)
            {
                gameOverClock += gameTime.ElapsedGameTime;

                if (gameOverClock > TimeSpan.FromSeconds(7))
                {
                    GameOverEnd();
                }

                if (gameoverState > 0)
                {
                    GameOverUpdate();
                }
            }
        }

        /// <summary>
        /// After 51 idle frames, a white bar moves one column left every 10 frames, and the column
        /// it leaves gets nextColor. With 30 columns a sweep takes 31 steps, and the last step
        /// (column -1) only recolours column 0.
        /// </summary>
        private void BlindsUpdate()
        {
            if (!switching)
            {
                designClock--;
            }

            if (designClock < 0)
            {
                designClock = 50;
                // Set to zero so the first step happens on the same frame.
                switchClock = 0;
                switching = true;

                nextColor = new Color((byte)(255 * random.NextDouble()), (byte)(255 * random.NextDouble()), (byte)(255 * random.NextDouble()));

            }

            if (switching)
            {
                switchClock--;

                if (switchClock <= 0)
                {
                    switchClock = 10;
                    currentColumn--;
                    for (int y = 0; y < numberOfRectanglesY; y++)
                    {
                        if (currentColumn >= 0)
                        {
                            rectangles[currentColumn + y * numberOfRectanglesX].color.R = 255;
                            rectangles[currentColumn + y * numberOfRectanglesX].color.G = 255;
                            rectangles[currentColumn + y * numberOfRectanglesX].color.B = 255;
                        }

                        if (currentColumn < numberOfRectanglesX - 1)
                        {
                            rectangles[currentColumn + 1 + y * numberOfRectanglesX].color.R = nextColor.R;
                            rectangles[currentColumn + 1 + y * numberOfRectanglesX].color.G = nextColor.G;
                            rectangles[currentColumn + 1 + y * numberOfRectanglesX].color.B = nextColor.B;
                        }
                    }
                    if (currentColumn < 0)
                    {
                        currentColumn = numberOfRectanglesX;
                        switching = false;
                    }
                }
            }
        }

        /// <summary>
        /// After 101 idle frames, each cell has a 3% chance per frame to take nextColor for about
        /// 200 frames. Only about 0.97^201 ≈ 0.2% of cells keep their old colour.
        /// </summary>
        private void RandomSwitchUpdate()
        {
            if (!switching)
            {
                designClock--;
            }

            if (designClock < 0)
            {
                designClock = 100;
                switchClock = 200;
                switching = true;

                nextColor = new Color((byte)(255 * random.NextDouble()), (byte)(255 * random.NextDouble()), (byte)(255 * random.NextDouble()));

            }

            if (switching)
            {
                switchClock--;

                if (switchClock < 0)
                {
                    switching = false;
                }

                foreach (GridRectangle square in rectangles)
                {
                    if (random.NextDouble() > 0.97)
                    {
                        square.color.R = nextColor.R;
                        square.color.G = nextColor.G;
                        square.color.B = nextColor.B;
                    }
                }


            }
        }

        /// <summary>
        /// Works like BlindsUpdate with a 40-frame pause. On each step, cells right of the bar may
        /// take nextColor and cells left of it may take the previous colour, so the two colours
        /// bleed across the bar.
        /// </summary>
        private void RandomBlindsUpdate()
        {
            if (!switching)
            {
                designClock--;
            }

            if (designClock < 0)
            {
                designClock = 40;
                switchClock = 0;
                switching = true;
                // Saves the outgoing target before a new one is drawn, so color always trails
                // nextColor by one sweep.
                color = nextColor;
                nextColor = new Color((byte)(255 * random.NextDouble()), (byte)(255 * random.NextDouble()), (byte)(255 * random.NextDouble()));

            }

            if (switching)
            {
                switchClock--;

                if (switchClock <= 0)
                {
                    switchClock = 10;
                    currentColumn--;

                    for (int y = 0; y < numberOfRectanglesY; y++)
                    {
                        if (currentColumn >= 0)
                        {
                            rectangles[currentColumn + y * numberOfRectanglesX].color.R = 255;
                            rectangles[currentColumn + y * numberOfRectanglesX].color.G = 255;
                            rectangles[currentColumn + y * numberOfRectanglesX].color.B = 255;
                        }

                        if (currentColumn < numberOfRectanglesX - 1)
                        {
                            for (int x = currentColumn + 1; x < numberOfRectanglesX; x++)
                            {

                                int index = x + y * numberOfRectanglesX;
                                // The chance per step grows with the distance of the cell's centre
                                // from y 360. The padding does not move that centre. A centre at
                                // 360 changes with chance 0.2, and a centre at 40 with chance 1 -
                                // (0.8 - 0.16) = 0.36.
                                if (random.NextDouble() > 0.8 - 0.0005f * Math.Abs(rectangles[index].drawbox.Y + rectangles[index].drawbox.Height / 2 - 360))
                                {
                                    rectangles[index].color.R = nextColor.R;
                                    rectangles[index].color.G = nextColor.G;
                                    rectangles[index].color.B = nextColor.B;
                                }
                            }
                        }

                        for (int x = 0; x < currentColumn; x++)
                        {
                            int index = x + y * numberOfRectanglesX;
                            if (random.NextDouble() > 0.8 - 0.0005f * Math.Abs(rectangles[index].drawbox.Y + rectangles[index].drawbox.Height / 2 - 360))
                            {
                                rectangles[index].color.R = color.R;
                                rectangles[index].color.G = color.G;
                                rectangles[index].color.B = color.B;
                            }
                        }
                    }
                    if (currentColumn < 0)
                    {
                        currentColumn = numberOfRectanglesX;
                        switching = false;
                    }
                }
            }
        }

        private void BossUpdate()
        {
            foreach (GridRectangle square in rectangles)
            {
                // Proximity alpha is at most 160 here, so the sum stays at or below 210. Boss
                // cells are more opaque than in the other themes.
                square.color.A = (byte)(square.color.A + 50);
            }
        }

        /// <summary>
        /// Paints every cell near-black and then draws the DarkRed pattern in rows 6 to 9, columns
        /// 8 to 24. The grid needs at least 25 columns and 10 rows. The random alpha set here is
        /// replaced by proximity alpha once Update runs.
        /// </summary>
        private void BossInit()
        {
            currentRow = 0;
            currentColumn = 0;

            int startx = 8;
            int starty = 6;

            Color graycolor = new Color(20, 20, 20);

            foreach (GridRectangle square in rectangles)
            {
                square.color = graycolor;
                square.color.A = (byte)(200 + 55 * random.NextDouble());
            }

            foreach (int x in new List<int>(){0,1,4,5,6,8,9,10,12,13,14,16})
            {
                int index = x  + startx + starty * numberOfRectanglesX;
                rectangles[index].color = Color.DarkRed;
            }

            foreach (int x in new List<int>(){0, 1, 2, 4, 6, 8, 12, 16})
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + numberOfRectanglesX].color = Color.DarkRed;
            }

            foreach (int x in new List<int>() { 0,2, 4,6,10,14 })
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + 2 * numberOfRectanglesX].color = Color.DarkRed;
            }

            foreach (int x in new List<int>() { 0, 1, 2,4,5,6,8,9,10,12,13,14,16 })
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + 3 * numberOfRectanglesX].color = Color.DarkRed;
            }

        }

        private void GameOverEnd()
        {
            foreach (GridRectangle square in rectangles)
            {
                // Subtracts in int and clamps at 0, so the byte never wraps. A cell at alpha 254
                // takes 254 frames to vanish.
                square.color.A = (byte)Math.Max(0, (square.color.A - 1));
            }
        }

        /// <summary>
        /// Fills the grid with a dull colour whose channels each fall between 50 and 89, with alpha
        /// between 200 and 254. The letter pattern then goes in rows 4 to 7 and 9 to 12, columns 8
        /// to 22. The grid needs at least 23 columns and 13 rows.
        /// </summary>
        private void GameOverInit()
        {
            currentRow = 0;
            currentColumn = 0;

            int startx = 8;
            int starty = 4;

            Color driedBlood = Color.Brown;
            driedBlood.R = (byte)(50 + 40 * random.NextDouble());
            driedBlood.G = (byte)(50 + 40 * random.NextDouble());
            driedBlood.B = (byte)(50 + 40 * random.NextDouble());

            foreach (GridRectangle square in rectangles)
            {
                square.color = driedBlood;
                square.color.A = (byte)(200 + 55 * random.NextDouble());
            }

            // Built from three components, so alpha is 255 and the letters stand out against the
            // partly transparent background.
            Color letterColor = new Color(255, 240, 210);

            foreach (int x in new List<int>() { 0, 1, 2, 4, 5, 6, 8, 10, 12, 13, 14 })
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index].color = letterColor;
            }

            foreach (int x in new List<int>() { 0, 4, 6, 8, 9, 10, 12, 13 })
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + numberOfRectanglesX].color = letterColor;
            }

            foreach (int x in new List<int>() { 0, 2, 4, 5, 6, 8, 10, 12 })
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + 2 * numberOfRectanglesX].color = letterColor;
            }

            foreach (int x in new List<int>() { 0, 1, 2, 4, 6, 8, 10, 12, 13, 14 })
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + 3 * numberOfRectanglesX].color = letterColor;
            }

            foreach (int x in new List<int>() { 0, 1, 2, 4, 6, 8, 9, 10, 12, 13, 14 })
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + 5 * numberOfRectanglesX].color = letterColor;
            }

            foreach (int x in new List<int>() { 0, 2, 4, 6, 8, 9, 12, 14 })
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + 6 * numberOfRectanglesX].color = letterColor;
            }

            foreach (int x in new List<int>() { 0, 2, 4, 6, 8, 12, 13})
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + 7 * numberOfRectanglesX].color = letterColor;
            }

            foreach (int x in new List<int>() {0,1,2,5,8,9,10,12,14})
            {
                int index = x + startx + starty * numberOfRectanglesX;
                rectangles[index + 8 * numberOfRectanglesX].color = letterColor;
            }
        }

        /// <summary>
        /// Stage 1 runs once per frame. It switches on the current cell and the one to its right,
        /// then moves down a row. After the bottom row it jumps two columns right, so 30 columns
        /// and 18 rows take 15 × 18 = 270 frames.
        /// </summary>
        private void GameOverUpdate()
        {   
            if (gameoverState == 1)
            {
                

                int index = currentColumn + currentRow * numberOfRectanglesX;
                rectangles[index].active = true;
                rectangles[index+1].active = true;

                currentRow++;

                if (currentRow == numberOfRectanglesY)
                {
                    currentRow = 0;
                    currentColumn+=2;

                    if (currentColumn >= numberOfRectanglesX)
                    {
                        gameoverState = 2;
                    }
                }

            }
            else if (gameoverState == 2)
            {
                foreach (GridRectangle square in rectangles)
                {
                    // Each frame a cell has a 1% chance of an alpha boost of up to 100, clamped at
                    // 255. This works against the fade from GameOverEnd.
                    if (random.NextDouble() > 0.99)
                    {
                        square.color.A = (byte)(Math.Min(255, square.color.A + 100 * random.NextDouble()));
                    }
                }
            }
        }

        #endregion

        #region Drawing
        /// <summary>
        /// Delegates to each cell, and inactive cells draw nothing.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (GridRectangle square in rectangles)
            {
                square.Draw(gameTime, spriteBatch);
            }
        }
        #endregion
    }
}
