/*
 * Drives a background grid of GridRectangle cells that shows block-pixel text and reacts to the
 * players. Before game over, each Update call sets every cell's alpha from its distance to the
 * nearest player, then runs the phase chosen by the type field. Switch advances the phases by call
 * count: the level intro, an optional magnetic wave and its reversal, and the boss phase. Complete
 * and GameOver jump to end states that Update hands to GameOverUpdate. Every phase shares the grid
 * and textIndex, and text appears by recoloring cells at row-major indices that the Set*Text
 * methods compute.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MagneticWars
{
    class RectangleGridNew
    {
        /// <summary>
        /// Cells in row-major order: the cell at column x, row y sits at index x + y *
        /// numberOfRectanglesX, which every text layout and the game-over column fill rely on.
        /// </summary>
        private List<GridRectangle> rectangles;
        /// <summary>
        /// Indices into rectangles of the cells currently forming text; Update treats these cells
        /// differently, and the activated intro removes entries as they dissolve.
        /// </summary>
        private List<int> textIndex;
        private int levelNumber;
        private int numberOfRectanglesX;
        private int numberOfRectanglesY;
        private Random random;

        private Color color;
        private Color textColor;
        private Color bossColor;
        private Color bossTextColor;
        private GameplayScreen screen;
        /// <summary>
        /// Phase code read by Update: 0 after Activate, 1 after BossActivate, 2 after Complete or
        /// GameOver, 3 after MagActivate.
        /// </summary>
        private int type;

        /// <summary>
        /// Counts Switch calls; its value before the increment picks which phase the call starts.
        /// </summary>
        private int numberOfSwitches;

        /// <summary>
        /// Time accumulated while not activated, compared with activationTime, which is 5 s for the
        /// intro and 3 s for the boss.
        /// </summary>
        private TimeSpan elapsedTime;
        private TimeSpan activationTime;
        /// <summary>
        /// False while a phase is still transitioning in; Update runs a phase's steady behavior
        /// only once this is true, and GameOverUpdate reuses it to mark that every column has
        /// finished filling.
        /// </summary>
        private bool activated;
        /// <summary>
        /// Extra alpha added to text cells during the intro, starting at 50 and falling by
        /// alphaChange per update to a floor of 0.
        /// </summary>
        private int alpha;
        private int alphaChange;

        /// <summary>
        /// Per-column game-over state, one entry per grid column: time since that column last
        /// advanced, its random step delay, and how many rows it has filled.
        /// </summary>
        private List<TimeSpan> nextRowClock;
        private List<TimeSpan> nextRowDelay;
        private List<int> currentRow;

        private bool big;

        /// <summary>
        /// Set true by MagUpdate once the first outward wave has recolored every cell, and cleared
        /// when the reversal wave finishes.
        /// </summary>
        public bool magzone;
        /// <summary>
        /// When true, the second and third Switch calls start and end the magnetic wave before the
        /// boss phase; otherwise the second call already goes to the boss.
        /// </summary>
        public bool usingMag;

        /// <summary>
        /// True while the outward wave in MagUpdate is still expanding; cleared on the first call
        /// where every cell lies inside radius.
        /// </summary>
        private bool magSwitch;
        /// <summary>
        /// One additive alpha per cell, all zero after MagActivate and set one at a time at random
        /// during the steady magnetic mode.
        /// </summary>
        private List<int> alphaAdd;
        /// <summary>
        /// Radius of the wave around the point (640, 360), grown by 5 per MagUpdate call.
        /// </summary>
        private float radius;
        private Color magColor;
        /// <summary>
        /// True while the reversal wave started by MagDeActivate is still spreading.
        /// </summary>
        private bool magDeactivating;

        /// <summary>
        /// Only stores colors and allocates empty lists; the grid stays empty until Activate or
        /// GameOver builds it, so Update and Draw do nothing visible before then.
        /// </summary>
        public RectangleGridNew(GameplayScreen screen, Color color, Color textColor, Color bossColor, Color bossTextColor, bool big = false)
        {
            this.screen = screen;
            this.color = color;
            this.textColor = textColor;
            this.bossColor = bossColor;
            this.bossTextColor = bossTextColor;
            this.big = big;
 
            random = new Random();
            rectangles = new List<GridRectangle>();
            textIndex = new List<int>();
            magzone = false;
            usingMag = false;

            alphaAdd = new List<int>();
            numberOfSwitches = 0;
        }

        /// <summary>
        /// Advances the phase sequence by call count. With usingMag the calls go Activate,
        /// MagActivate, MagDeActivate, and then BossActivate for every further call. Without it,
        /// the first call runs Activate and each later call runs BossActivate. usingMag is read at
        /// each call, so changing it after the first call changes the remaining sequence.
        /// </summary>
        public void Switch()
        {
            if (numberOfSwitches == 0)
            {
                Activate();
            }
            else
            {
                if (usingMag)
                {
                    if (numberOfSwitches == 1)
                    {
                        MagActivate();
                    }
                    else if (numberOfSwitches == 2)
                    {
                        MagDeActivate();
                    }
                    else
                    {
                        BossActivate();
                    }
                }
                else
                {
                    BossActivate();
                }
            }
            // Incremented after dispatch so the zero case fires exactly on the first call.
            numberOfSwitches++;
        }

        /// <summary>
        /// Builds the grid and resets the intro phase. Both layouts fill the same 1024 by 576 pixel
        /// area starting at (128, 72): either 32 by 18 cells of 31 pixels or, when big, 16 by 9
        /// cells of 63 pixels, each with a 1 pixel gap. The level number read here is what
        /// SetLevelText draws.
        /// </summary>
        private void Activate()
        {
            levelNumber = screen.LevelNumber;
            numberOfRectanglesX = 32;
            numberOfRectanglesY = 18;

            int width = 31;
            int height = 31;

            if (big)
            {
                numberOfRectanglesX = 16;
                numberOfRectanglesY = 9;
                width = 63;
                height = 63;
            }

            int space = 1;

            rectangles.Clear();
            for (int y = 0; y < numberOfRectanglesY; y++)
            {
                for (int x = 0; x < numberOfRectanglesX; x++)
                {
                    // Example: column 2, row 1 of the small grid gives a rectangle at (128 + 2 *
                    // 32, 72 + 1 * 32) = (192, 104).
                    Rectangle boundingRectangle = new Rectangle(128 + x * (width + space), 72 + y * (height + space), width, height);
                    rectangles.Add(new GridRectangle(boundingRectangle, color, screen));
                }
            }
            // Must follow building the grid, since it recolors cells by index.
            SetLevelText();
            type = 0;
            elapsedTime = TimeSpan.Zero;
            // The intro lasts at least 5 seconds; Update also waits until alpha drops below 5.
            activationTime = TimeSpan.FromSeconds(5);
            activated = false;
            alpha = 50;
            alphaChange = 2;
        }

        /// <summary>
        /// Switches the palette to the boss colors and restarts the transition timer. The grid
        /// itself is kept, and Update repaints cells toward the new colors over 3 seconds. The
        /// stored color and textColor are replaced, so a later Complete uses the boss colors.
        /// </summary>
        private void BossActivate()
        {
            color = bossColor;
            textColor = bossTextColor;

            type = 1;
            elapsedTime = TimeSpan.Zero;
            activationTime = TimeSpan.FromSeconds(3);
            activated = false;
            alpha = 255;
            alphaChange = 1;

            SetBossText();
        }

        /// <summary>
        /// Starts the outward magnetic wave. activated is set at once, so Update goes straight to
        /// MagUpdate with no timed transition, and one alphaAdd slot per existing cell is appended.
        /// </summary>
        private void MagActivate()
        {
            activated = true;
            type = 3;
            magSwitch = true;
            magColor = new Color(10, 30, 40);
            radius = 0;

            for (int i = 0; i < rectangles.Count; i++)
            {
                alphaAdd.Add(0);
            }
        }

        /// <summary>
        /// Starts the reversal wave. SetLevelText first rebuilds textIndex and paints those cells,
        /// so the wave can restore the text color to them as it passes; when the wave ends,
        /// MagUpdate returns type to 0 and the activated intro's dissolve behavior resumes.
        /// </summary>
        private void MagDeActivate()
        {
            SetLevelText();
            magDeactivating = true;
            radius = 0;
        }

        /// <summary>
        /// Shows the text from SetNiceText and repaints every other cell with the current color,
        /// alpha included. Setting type to 2 makes later Update calls go to GameOverUpdate and
        /// stops the distance-based alpha.
        /// </summary>
        public void Complete()
        {
            type = 2;
            SetNiceText();

            // Runs after SetNiceText so the Contains check skips the new text cells rather than
            // the previous ones; Contains scans the list, so the cost grows with cells times text
            // cells.
            for (int i = 0; i < rectangles.Count; i++)
            {
                if (!textIndex.Contains(i))
                {
                    rectangles[i].color = color;
                }
            }
        }

        /// <summary>
        /// Called once per Update while type is 3 and activated. It has three modes: an expanding
        /// wave from (640, 360) that tints cells to magColor, a steady mode that flickers alpha and
        /// now and then restarts the wave with a new color, and a reversal wave that restores color
        /// and textColor. Each wave keeps the alpha Update set this frame and ends on the first
        /// call where no cell lies outside radius.
        /// </summary>
        private void MagUpdate()
        {
            if (!magDeactivating)
            {
                if (magSwitch)
                {
                    // Radius grows 5 per call; a cell 300 units from the center is reached on call
                    // 61, at radius 305, because the comparison is strict.
                    radius += 5;
                    // Assumes the wave is complete; any cell still outside the radius sets the
                    // flag back.
                    magSwitch = false;
                    foreach (GridRectangle rect in rectangles)
                    {
                        Vector2 direction = new Vector2(640, 360) - rect.Position;
                        if (direction.Length() < radius)
                        {
                            rect.color = new Color(magColor.R, magColor.G, magColor.B, rect.color.A);
                        }
                        else
                        {
                            magSwitch = true;
                        }
                    }

                    // magzone only turns true after the first full wave; later waves restarted by
                    // the steady branch leave it true.
                    if (!magSwitch && !magzone)
                    {
                        magzone = true;
                    }
                }
                else
                {
                    // Each call gives one random cell a lasting extra alpha of 10 to 29, so more
                    // cells carry an offset the longer this mode runs.
                    alphaAdd[random.Next(0, alphaAdd.Count)] = random.Next(10, 30);

                    for (int i = 0; i < rectangles.Count; i++)
                    {
                        // Adds to the distance alpha Update set earlier this frame, so offsets do
                        // not build up across frames; that base is at most 200 and the offset at
                        // most 29, so the sum fits in a byte.
                        rectangles[i].color.A = (byte)(rectangles[i].color.A + alphaAdd[i]);
                    }

                    // About a 0.2 percent chance per call to start a new outward wave with a
                    // random color: red 0 to 59, green 10 to 79, blue 40.
                    if (random.NextDouble() > 0.998)
                    {
                        radius = 0;
                        magSwitch = true;
                        magColor = new Color((byte)(60 * random.NextDouble()), (byte)(10 + 70 * random.NextDouble()), (byte)40);
                    }
                }
            }
            else
            {
                // The reversal wave grows at the same rate and repaints cells inside the radius
                // with the base color, keeping their alpha.
                radius += 5;
                magDeactivating = false;
                foreach (GridRectangle rect in rectangles)
                {
                    Vector2 direction = new Vector2(640, 360) - rect.Position;
                    if (direction.Length() < radius)
                    {
                        rect.color = new Color(color.R, color.G, color.B, rect.color.A);
                    }
                    else
                    {
                        magDeactivating = true;
                    }
                }

                // Runs after the base color pass, so text cells inside the radius end up with
                // textColor rather than color.
                foreach (int i in textIndex)
                {
                    GridRectangle rect = rectangles[i];
                    Vector2 direction = new Vector2(640, 360) - rect.Position;
                    if (direction.Length() < radius)
                    {
                        rect.color = new Color(textColor.R, textColor.G, textColor.B, rect.color.A);
                    }
                }

                // type 0 with activated still true sends Update to the text-dissolve branch from
                // the next frame.
                if (!magDeactivating)
                {
                    type = 0;
                    magzone = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds a fresh 32 by 18 grid regardless of big, in a random grey with each channel
        /// from 50 to 89 and each cell given its own alpha from 150 to 249. It also sets up
        /// per-column timers for the fill animation in GameOverUpdate. The cream textColor is set
        /// before SetGameOverText, which paints with it.
        /// </summary>
        public void GameOver()
        {
            color.R = (byte)(50 + 40 * random.NextDouble());
            color.G = (byte)(50 + 40 * random.NextDouble());
            color.B = (byte)(50 + 40 * random.NextDouble());
            textColor = new Color(255, 255, 240);

            rectangles.Clear();
            numberOfRectanglesX = 32;
            numberOfRectanglesY = 18;

            int width = 31;
            int height = 31;

            int space = 1;
            for (int y = 0; y < numberOfRectanglesY; y++)
            {
                for (int x = 0; x < numberOfRectanglesX; x++)
                {
                    Rectangle boundingRectangle = new Rectangle(128 + x * (width + space), 72 + y * (height + space), width, height);
                    rectangles.Add(new GridRectangle(boundingRectangle, 
                        new Color(color.R, color.G, color.B, (byte)(150 + 100 * random.NextDouble())), screen));
                }
            }
            nextRowClock = new List<TimeSpan>();
            nextRowDelay = new List<TimeSpan>();
            currentRow = new List<int>();
            for (int i = 0; i < numberOfRectanglesX; i++)
            {
                nextRowClock.Add(TimeSpan.Zero);
                // Each column steps down at its own pace of 0.1 to 0.2 seconds per row, so the
                // columns fill out of step.
                nextRowDelay.Add(TimeSpan.FromSeconds(0.1 + 0.1*random.NextDouble()));
                currentRow.Add(0);
            }
            // False marks the fill as not yet finished for GameOverUpdate.
            activated = false;
            type = 2;

            SetGameOverText();
        }

        /// <summary>
        /// Runs in two stages. First, whenever a column's clock passes its delay, that column marks
        /// its next cell active, top row first; this stage ends on the first call where every
        /// column has reached numberOfRectanglesY rows. After that, every cell fades by 1 alpha per
        /// call down to 20, with random flashes back to 150.
        /// </summary>
        public void GameOverUpdate(GameTime gameTime)
        {
            if(!activated)
            {
                // Assumed finished until a column with rows left says otherwise.
                activated = true;
                for (int i = 0; i < numberOfRectanglesX; i++)
                {
                    if(currentRow[i] < numberOfRectanglesY)
                    {
                        activated = false;
                        nextRowClock[i] += gameTime.ElapsedGameTime;
                        // The clock is reset to zero, not reduced by the delay, so leftover time
                        // is dropped; with a 0.15 s delay a column needs at least 18 * 0.15 = 2.7
                        // s.
                        if (nextRowClock[i] > nextRowDelay[i])
                        {
                            // Index of column i in row currentRow[i]; for example, column 3, row 2
                            // of the 32-wide grid is 3 + 2 * 32 = 67.
                            rectangles[i + currentRow[i] * numberOfRectanglesX].active = true;
                            currentRow[i]++;
                            nextRowClock[i] = TimeSpan.Zero;
                            activated = false;
                        }
                    }
                }

            }
            else
            {
                foreach(GridRectangle rect in rectangles)
                {
                    // The floor of 20 keeps every cell faintly visible; about 0.5 percent of cells
                    // per call flash back to 150.
                    rect.color.A = (byte)(Math.Max(20, rect.color.A - 1));
                    if(random.NextDouble() > 0.995)
                    {
                        rect.color.A = 150;
                    }
                }

                // Text cells get an extra flash chance of about 1.5 percent per call on top of the
                // general one, so the text flickers more often than the background.
                for (int i = 0; i < textIndex.Count; i++)
                {
                    if (random.NextDouble() > 0.985)
                    {
                        rectangles[textIndex[i]].color.A = 150;
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame entry point. Outside type 2 it first resets every cell's alpha from player
        /// distance, then runs the current type's transition while not activated or its steady
        /// behavior once activated; type 2 goes entirely to GameOverUpdate.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (type != 2)
            {

                List<Player> players = screen.Players;

                for (int i = 0; i < rectangles.Count; i++)
                {
                    // With no players the minimum stays at float.MaxValue and every cell gets the
                    // 200 cap.
                    float mindistance = float.MaxValue;
                    for (int j = 0; j < players.Count; j++)
                    {
                        float distance = Vector2.Distance(players[j].Position, rectangles[i].Position);
                        if (distance < mindistance)
                            mindistance = distance;
                    }

                    // Alpha is 50 at a player and rises by 0.25 per unit of distance, capped at
                    // 200 from 600 units on; for example, 400 units gives 50 + 200 * 400 / 800 =
                    // 150.
                    rectangles[i].color.A = (byte)(Math.Min(200f, 50 + 200 * mindistance / 800));
                }

                if (!activated)
                {
                    elapsedTime += gameTime.ElapsedGameTime;

                    if (type == 0)
                    {
                        // The intro completes only when 5 seconds have passed and the text boost
                        // has fallen below 5; at 2 per update the boost reaches 4 after 23
                        // updates.
                        if (elapsedTime > activationTime)
                        {
                            if (alpha < 5)
                            {
                                activated = true;
                                foreach (GridRectangle rect in rectangles)
                                {
                                    rect.active = true;
                                }
                            }
                        }

                        alpha -= alphaChange;
                        if (alpha < 0)
                            alpha = 0;

                        foreach (GridRectangle rect in rectangles)
                        {
                            // Cells turn active at random, about 3 percent each per update, before
                            // the whole grid is switched on.
                            if (random.NextDouble() > 0.97)
                            {
                                rect.active = true;
                            }
                        }

                        foreach (int i in textIndex)
                        {
                            // Text cells get the decaying boost on top of their distance alpha,
                            // capped at 255, so the text starts brighter and blends in as alpha
                            // falls to 0.
                            rectangles[i].color.A = (byte)(Math.Min(rectangles[i].color.A + alpha, 255));
                        }
                    }
                    else if (type == 1)
                    {
                        // After 3 seconds every cell takes the boss colors: background cells keep
                        // their distance alpha, while text cells take the full textColor, alpha
                        // included.
                        if (elapsedTime > activationTime)
                        {
                            foreach (GridRectangle rect in rectangles)
                            {
                                rect.color = new Color(color.R, color.G, color.B, rect.color.A);
                            }
                            foreach (int i in textIndex)
                            {
                                rectangles[i].color = textColor;
                            }
                            activated = true;
                            // Returns early so the random repaints below do not run in the
                            // finishing frame.
                            return;
                        }

                        foreach (GridRectangle rect in rectangles)
                        {
                            if (random.NextDouble() > 0.97)
                            {
                                // Before then, about 3 percent of cells per update take the new
                                // color; new Color(r, g, b) is opaque, but the next frame's
                                // distance pass resets the alpha.
                                rect.color = new Color(color.R, color.G, color.B);

                            }
                        }

                        foreach (int i in textIndex)
                        {
                            // Text cells change faster, about 15 percent per update, so the text
                            // shows before the background finishes.
                            if (random.NextDouble() > 0.85)
                            {
                                rectangles[i].color = textColor;
                            }
                        }
                    }

                }
                else
                {
                    if (type == 0)
                    {
                        // Walks backwards so RemoveAt does not shift entries that have not been
                        // visited yet.
                        for (int i = textIndex.Count - 1; i >= 0; i--)
                        {
                            if (random.NextDouble() > 0.97)
                            {
                                // Each text cell, about 3 percent per update, turns to color plus
                                // 20 per channel and leaves textIndex, so the text dissolves into
                                // a slightly lighter shade.
                                rectangles[textIndex[i]].color.R = (byte)(color.R + 20);
                                rectangles[textIndex[i]].color.G = (byte)(color.G + 20);
                                rectangles[textIndex[i]].color.B = (byte)(color.B + 20);
                                textIndex.RemoveAt(i);

                                if (textIndex.Count == 0)
                                {
                                    // Once the last text cell is gone, textColor becomes that
                                    // lighter shade, so text later painted by SetLevelText or
                                    // MagUpdate uses it.
                                    textColor = new Color((byte)(color.R + 20), (byte)(color.G + 20), (byte)(color.B + 20));
                                }
                            }
                        }
                    }
                    else if (type == 3)
                    {
                        MagUpdate();
                    }
                }
            }
            else
            {
                GameOverUpdate(gameTime);
            }
        }

        /// <summary>
        /// Lays out the text as eight pattern rows. Each list holds column offsets for one row;
        /// rows 2 to 8 move down by their row number times numberOfRectanglesX, then every index
        /// shifts by offsetX columns and offsetY rows, and those cells take textColor. Example:
        /// entry 9 of list two becomes 9 + 32 + 8 + 4 * 32 = 177, which is row 5, column 17. The
        /// widest column, 14 + 8 = 22, and the lowest row, 7 + 4 = 11, fit the 32 by 18 grid that
        /// GameOver builds.
        /// </summary>
        private void SetGameOverText()
        {
            int offsetX = 8;
            int offsetY = 4;

            List<int> one;
            List<int> two;
            List<int> three;
            List<int> four;
            List<int> five;
            List<int> six;
            List<int> seven;
            List<int> eigth;

            one = new List<int>() { 0, 1, 2, 4, 5, 6, 8, 10, 12, 13, 14 };
            two = new List<int> { 0, 4, 6, 8, 9, 10, 12, 13 };
            three = new List<int> { 0, 2, 4, 5, 6, 8, 10, 12 };
            four = new List<int> { 0, 1, 2, 4, 6, 8, 10, 12, 13, 14 };
            five = new List<int> { 0, 1, 2, 4, 6, 8, 9, 10, 12, 13, 14 };
            six = new List<int> { 0, 2, 4, 6, 8, 9, 12, 14 };
            seven = new List<int> { 0, 2, 4, 6, 8, 12, 13 };
            eigth = new List<int> { 0, 1, 2, 5, 8, 9, 10, 12, 14 };

            for (int i = 0; i < five.Count; i++)
            {
                five[i] += 5 * numberOfRectanglesX;
            }

            for (int i = 0; i < two.Count; i++)
            {
                two[i] += numberOfRectanglesX;
            }

            for (int i = 0; i < six.Count; i++)
            {
                six[i] += 6*numberOfRectanglesX;
            }

            for (int i = 0; i < three.Count; i++)
            {
                three[i] += 2 * numberOfRectanglesX;
            }

            for (int i = 0; i < seven.Count; i++)
            {
                seven[i] += 7 * numberOfRectanglesX;
            }

            for (int i = 0; i < four.Count; i++)
            {
                four[i] += 3 * numberOfRectanglesX;
            }

            for (int i = 0; i < eigth.Count; i++)
            {
                eigth[i] += 8 * numberOfRectanglesX;
            }

            // Replacing textIndex here also drops any earlier text cells from the flicker in
            // GameOverUpdate.
            textIndex.Clear();
            textIndex.AddRange(one);
            textIndex.AddRange(two);
            textIndex.AddRange(three);
            textIndex.AddRange(four);
            textIndex.AddRange(five);
            textIndex.AddRange(six);
            textIndex.AddRange(seven);
            textIndex.AddRange(eigth);

            for (int i = 0; i < textIndex.Count; i++)
            {
                textIndex[i] += offsetX + offsetY * numberOfRectanglesX;
            }

            foreach (int i in textIndex)
            {
                rectangles[i].color = textColor;
            }
        }

        /// <summary>
        /// Uses the same layout scheme as SetGameOverText, with four pattern rows at offset (7, 6).
        /// In the big 16-column grid the offset becomes (1, 2) and column 16 is dropped, since 16 +
        /// 1 would run past column 15 into the next row. List.Remove does nothing on lists without
        /// 16, such as s.
        /// </summary>
        private void SetBossText()
        {
            int offsetX = 7;
            int offsetY = 6;

            List<int> b;
            List<int> o;
            List<int> s;
            List<int> s2;

            b = new List<int> {0, 1, 4, 5, 6, 8, 9, 10, 12, 13, 14, 16};
            o = new List<int> {0, 1, 2, 4, 6, 8, 12, 16};
            s = new List<int> {0, 2, 4, 6, 10, 14 };
            s2 = new List<int> {0, 1, 2, 4, 5, 6, 8, 9, 10, 12, 13, 14, 16 };

            if(big)
            {
                offsetX = 1;
                offsetY = 2;
                b.Remove(16);
                o.Remove(16);
                s2.Remove(16);
            }

            for (int i = 0; i < o.Count; i++)
            {
                o[i] += numberOfRectanglesX;
            }

            for (int i = 0; i < s.Count; i++)
            {
                s[i] += 2 * numberOfRectanglesX;
            }

            for (int i = 0; i < s2.Count; i++)
            {
                s2[i] += 3 * numberOfRectanglesX;
            }

            textIndex.Clear();
            textIndex.AddRange(b);
            textIndex.AddRange(o);
            textIndex.AddRange(s);
            textIndex.AddRange(s2);

            for (int i = 0; i < textIndex.Count; i++)
            {
                // Small-grid example: entry 16 of b becomes 16 + 7 + 6 * 32 = 215, which is row 6,
                // column 23.
                textIndex[i] += offsetX + offsetY * numberOfRectanglesX;
            }

            foreach (int i in textIndex)
            {
                rectangles[i].color = textColor;
            }
        }

        /// <summary>
        /// Mirrors SetBossText: four rows at offset (7, 6), or (1, 2) with column 16 removed in the
        /// big grid. Complete relies on textIndex being replaced here before it repaints the other
        /// cells.
        /// </summary>
        private void SetNiceText()
        {
            int offsetX = 7;
            int offsetY = 6;

            List<int> N;
            List<int> I;
            List<int> C;
            List<int> E;

            N = new List<int> { 0, 1, 4, 5, 6, 9, 10, 12, 13, 14, 16};
            I = new List<int> { 0, 2, 5, 8, 12, 13, 16 };
            C = new List<int> { 0, 2, 5, 8, 12 };
            E = new List<int> { 0, 2, 4, 5, 6, 9, 10, 12, 13, 14, 16 };

            if (big)
            {
                offsetX = 1;
                offsetY = 2;
                N.Remove(16);
                I.Remove(16);
                E.Remove(16);
            }

            for (int i = 0; i < I.Count; i++)
            {
                I[i] += numberOfRectanglesX;
            }

            for (int i = 0; i < C.Count; i++)
            {
                C[i] += 2 * numberOfRectanglesX;
            }

            for (int i = 0; i < E.Count; i++)
            {
                E[i] += 3 * numberOfRectanglesX;
            }

            textIndex.Clear();
            textIndex.AddRange(N);
            textIndex.AddRange(I);
            textIndex.AddRange(C);
            textIndex.AddRange(E);

            for (int i = 0; i < textIndex.Count; i++)
            {
                textIndex[i] += offsetX + offsetY * numberOfRectanglesX;
            }

            foreach(int i in textIndex)
            {
                rectangles[i].color = textColor;
            }
        }

        /// <summary>
        /// Builds a four-row label followed by the level digits from GetLevelNumber, which start
        /// width columns right of the label's left edge. In the small grid the label spans columns
        /// up to 18 and the digits start at column 20, shifted by (5, 6); in the big grid a shorter
        /// label is used with the digits from column 4, shifted by (4, 2). It replaces textIndex
        /// and paints with the current textColor.
        /// </summary>
        private void SetLevelText()
        {
            int offsetX = 5;
            int offsetY = 6;
            int width = 20;

            List<int> one;
            List<int> two;
            List<int> three;
            List<int> four;

            one = new List<int> { 0, 4, 5, 6, 8, 10, 12, 13, 14, 16};
            two = new List<int> { 0, 4, 5, 8, 10, 12, 13, 16 };
            three = new List<int> { 0, 4, 8, 10, 12, 16 };
            four = new List<int> { 0, 1, 2, 4, 5, 6, 9, 12, 13, 14, 16, 17, 18 };

            if(big)
            {
                one = new List<int> { 0 };
                two = new List<int> { 0 };
                three = new List<int> { 0 };
                four = new List<int> { 0, 1, 2 };
                offsetX = 4;
                offsetY = 2;
                width = 4;
            }

            // Level 10 draws two digits, the second four columns further right, so the whole text
            // moves two columns left; in the small grid its last digit column becomes 26 + 3 = 29,
            // inside the 32 columns.
            if (levelNumber == 10)
            {
                offsetX -= 2;
            }

            // Digits share the label's four rows, so the row shifting below moves both.
            one.AddRange(GetLevelNumber(1, width, levelNumber));
            two.AddRange(GetLevelNumber(2, width, levelNumber));
            three.AddRange(GetLevelNumber(3, width, levelNumber));
            four.AddRange(GetLevelNumber(4, width, levelNumber));

            for (int i = 0; i < two.Count; i++)
            {
                two[i] += numberOfRectanglesX;
            }

            for (int i = 0; i < three.Count; i++)
            {
                three[i] += 2 * numberOfRectanglesX;
            }

            for (int i = 0; i < four.Count; i++)
            {
                four[i] += 3 * numberOfRectanglesX;
            }

            textIndex.Clear();
            textIndex.AddRange(one);
            textIndex.AddRange(two);
            textIndex.AddRange(three);
            textIndex.AddRange(four);

            for (int i = 0; i < textIndex.Count; i++)
            {
                textIndex[i] += offsetX + offsetY * numberOfRectanglesX;
            }

            foreach (int i in textIndex)
            {
                rectangles[i].color = textColor;
            }
        }

        /// <summary>
        /// Returns column indices within one pattern row for the digit cells of the level number at
        /// row position 1 to 4; each digit is three columns wide and shifted right by offsetX. Any
        /// position other than 1, 2 or 3 takes the last-row pattern, and level numbers outside 1 to
        /// 10 yield an empty list.
        /// </summary>
        private List<int> GetLevelNumber(int position, int offsetX, int levelNumber)
        {
            List<int> indices = new List<int>();

            if(levelNumber == 1)
            {
                if(position == 1)
                {
                    indices.AddRange(new List<int>() { 1 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 0, 1 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 1});
                }
                else
                {
                    indices.AddRange(new List<int>() { 0, 1, 2});
                }
            }
            else if(levelNumber == 2)
            {
                if (position == 1)
                {
                    indices.AddRange(new List<int>() { 0, 1 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 2 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 0 });
                }
                else
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
            }
            else if (levelNumber == 3)
            {
                if (position == 1)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 1 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 2 });
                }
                else
                {
                    indices.AddRange(new List<int>() { 0, 1});
                }
            }
            else if (levelNumber == 4)
            {
                if (position == 1)
                {
                    indices.AddRange(new List<int>() { 0, 2 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 2 });
                }
                else
                {
                    indices.AddRange(new List<int>() { 2});
                }
            }
            else if (levelNumber == 5)
            {
                if (position == 1)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 0 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 2 });
                }
                else
                {
                    indices.AddRange(new List<int>() { 0, 1});
                }
            }
            else if (levelNumber == 6)
            {
                if (position == 1)
                {
                    indices.AddRange(new List<int>() { 0 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 0 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
            }
            else if (levelNumber == 7)
            {
                if (position == 1)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 2 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 1 });
                }
                else
                {
                    indices.AddRange(new List<int>() { 1 });
                }
            }
            else if (levelNumber == 8)
            {
                if (position == 1)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 0, 2 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
            }
            else if (levelNumber == 9)
            {
                if (position == 1)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int>() { 0, 1, 2 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int>() { 2 });
                }
                else
                {
                    indices.AddRange(new List<int>() { 2});
                }
            }
            else if (levelNumber == 10)
            {
                // Level 10 puts the level 1 pattern first: the -4 passed here cancels the +4 added
                // below, so that digit starts at offsetX and the second starts at offsetX + 4.
                // With offsetX 20 and row 1, the level 1 entry 1 becomes 1 - 4 + 24 = 21, and the
                // second digit's 0, 1, 2 become 24, 25 and 26.
                indices.AddRange(GetLevelNumber(position, -4, 1));
                offsetX += 4;

                if (position == 1)
                {
                    indices.AddRange(new List<int> { 0, 1, 2 });
                }
                else if (position == 2)
                {
                    indices.AddRange(new List<int> { 0, 2 });
                }
                else if (position == 3)
                {
                    indices.AddRange(new List<int> { 0, 2 });
                }
                else
                {
                    indices.AddRange(new List<int> { 0, 1, 2 });
                }
            }

            // Adds offsetX to every index, including those returned by the recursive call.
            for (int i = 0; i < indices.Count; i++)
            {
                indices[i] += offsetX;
            }

            return indices;
        }

        /// <summary>
        /// Hands each cell its own draw call in list order; nothing is drawn before the grid is
        /// built.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (GridRectangle rect in rectangles)
            {
                rect.Draw(gameTime, spriteBatch);
            }
        }

        /// <summary>
        /// Picks colors and layout from the levelNumber field and difficulty: level 1 and all other
        /// levels each have their own palette, and level 3, or level 9 on Impossible, switch to the
        /// big layout. The big flag only shapes grids and text layouts built after this runs.
        /// </summary>
        private void SetLevelSettings(Difficulty difficulty)
        {
            if (levelNumber == 1)
            {
                color = new Color(30, 20, 10);
                textColor = new Color(200, 200, 0);
                bossColor = Color.Black;
                bossTextColor = Color.DarkRed;
                big = false;
            }
            else
            {
                color = new Color(20, 20, 20);
                textColor = new Color(200, 100, 150);
                bossColor = Color.Black;
                bossTextColor = Color.DarkRed;
                big = false;
            }

            if ((difficulty == Difficulty.Impossible && levelNumber == 9) || levelNumber == 3)
            {
                color = new Color(30, 30, 40);
                textColor = new Color(200, 100, 150);
                bossColor = Color.Black;
                bossTextColor = Color.DarkRed;
                big = true;
            }
            
            // Only the base color's alpha is cleared; most painting copies just R, G and B and
            // keeps each cell's own alpha, but Complete copies the whole color.
            color.A = 0;
        }
    }
}
