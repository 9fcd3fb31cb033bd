/*
 * Builds the fifth level as a fixed timeline: CreateLevel fills Enemies, PowerUps and Magnets with
 * objects that each carry a spawn time, and records when the grid switches and the multiplier
 * toggles. Waves of bricks, aliens, balloon masters, magnets, blocks and kamikazes lead up to a
 * confusion boss. CreateLevel also keeps that boss in a field. Completed reads the field, so it
 * relies on CreateLevel having run first. The level asks for the retro star screen and supplies
 * its own star screen and rectangle grid colours.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;

namespace MagneticWars
{
    class Level5 : Level
    {
        /// <summary>
        /// Set in CreateLevel and read by Completed.
        /// </summary>
        EnemyConfusionBoss boss;

        public override bool Completed
        {
            get 
            {
                // The time check keeps the level from counting as completed before the boss's
                // spawn time has passed, whatever its health reads.
                return ElapsedTime > boss.SpawnTime && boss.Health <= 0; 
            }
        }

        public override bool UsingRetroScreen
        {
            get 
            {
                return true; 
            }
        }

        protected override void CreateStarScreen()
        {
            // Purple star screen, with a translucent version of the same colour as its last
            // argument.
            Screen.ScreenManager.AddScreen(new StarScreenRetroNew(new Color(200, 100, 255), 100f, 15, new Color(200, 100, 255, 40)), null);
        }

        protected override void CreateRectangleGrid()
        {
            Screen.RectangleGridNew = new RectangleGridNew(Screen, new Color(0, 0, 0), new Color(255, 150, 200), Color.Black, Color.DarkRed, false);
        }

        public override string GetLevelTip()
        {
            return "Think fast!";
        }

        protected override void CreateLevel()
        {
            // LevelDelay also feeds the last grid switch time at the end of CreateLevel.
            LevelDelay = TimeSpan.FromSeconds(2);
            
            // Bricks
            this.Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640, -100), new Vector2(0, 60), Screen, TimeSpan.FromSeconds(0), 0, new Color(255,40,100)), 40, 1));
            // Two multi-ups flank the opening brick wave, at x 228 and 1052, each 412 px from the
            // centre 640. They start 50 px above the bricks and move at the same speed of 60.
            this.PowerUps.Add(new MultiUp(new Vector2(228, -150), new Vector2(0, 60), Screen, TimeSpan.FromSeconds(0), 5));
            this.PowerUps.Add(new MultiUp(new Vector2(1052, -150), new Vector2(0, 60), Screen, TimeSpan.FromSeconds(0), 5));

            // Alien
            this.Enemies.Add(new EnemyLegoAlien(new Vector2(640, -200), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(0), Color.PaleTurquoise, new Color(60, 0, 20), 5, 0));
            // Starts at the first alien's spot and speed, but 6 s later.
            this.PowerUps.Add(new DoubleProjectileRate(new Vector2(640, -100), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(6)));


            // Bricks
            this.Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(640, -100), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(16), 0, new Color(255,255,255)), 6, 6));
            // Rides with the 16 s brick box, at the same start point and speed.
            this.PowerUps.Add(new MultiUp(new Vector2(640, -100), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(16), 3));

            // Bricks
            this.Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640, -100), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(20), 0, new Color(255,40,100)), 40, 2));


            // Alien
            for (int i = 0; i < 3; i++)
                this.Enemies.Add(new EnemyLegoAlien(new Vector2(640 + 200 * (i - 1), -100), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(23), Color.White, new Color(60, 0, 20), 2, 0));

            this.PowerUps.Add(new MultiUp(new Vector2(228, -100), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(23), 6));
            this.PowerUps.Add(new MultiUp(new Vector2(1052, -100), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(23), 6));

            // Bricks
            this.Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640, -100), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(26), 0, new Color(255, 40, 100)), 40, 2));

            // Ballon
            this.Enemies.Add(new EnemyBallonMaster(new Vector2(640, 150), Screen, TimeSpan.FromSeconds(33), 30, 0, 1f, 2));

            // Bricks
            this.Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(278, -100), new Vector2(0, 70), Screen, TimeSpan.FromSeconds(35), 0, new Color(255, 255, 255)), 6, 6));
            // The health pack rides with the left box at x 278; the right box at 1002 follows 2 s
            // later with a multi-up.
            this.PowerUps.Add(new HealthPack(new Vector2(278, -100), new Vector2(0, 70), Screen, TimeSpan.FromSeconds(35), 4));

            this.Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(1002, -100), new Vector2(0, 70), Screen, TimeSpan.FromSeconds(37), 0, new Color(255, 255, 255)), 6, 6));
            this.PowerUps.Add(new MultiUp(new Vector2(1002, -100), new Vector2(0, 70), Screen, TimeSpan.FromSeconds(37), 10));
            
            // Magnets
            this.Magnets.Add(new Magnet(new Vector2(228, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(40), 3f, Color.White));
            // Both side magnets have strength 3; the centre magnet at 45 s takes the opposite
            // sign, -3.
            this.Magnets.Add(new Magnet(new Vector2(1052, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(40), 3f, Color.White));

            // Magnet
            this.Magnets.Add(new Magnet(new Vector2(640, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(45), -3f, Color.White));

            // A second side pair at 50 s repeats the first.
            this.Magnets.Add(new Magnet(new Vector2(228, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(50), 3f, Color.White));
            this.Magnets.Add(new Magnet(new Vector2(1052, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(50), 3f, Color.White));


            // Bricks
            this.Enemies.AddRange(EnemyLegoBrick.BoxSpawn(new EnemyLegoBrick(new Vector2(640, -300), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(60), 0, new Color(255, 255, 255)), 6, 20));
            // Five health packs stacked in the tall brick box's column: y = -300 + 60 × (i - 2)
            // gives -420, -360, -300, -240 and -180.
            for (int i = 0; i < 5; i++)
                this.PowerUps.Add(new HealthPack(new Vector2(640, -300 + 60 * (i - 2)), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(60), 1));
            
            // This block serves only as the template passed to EnemyBlockSpawnRectangleCentered;
            // only what that call returns is added to Enemies.
            EnemyBlock enemyType = new EnemyBlock(Vector2.Zero, new Vector2(0, 30), Screen, TimeSpan.FromSeconds(70), 1);
            this.Enemies.AddRange(EnemyBlock.EnemyBlockSpawnRectangleCentered(enemyType, 17, 13, new Vector2(640, -450), 60));
            
            // Multi-ups scattered across the width between 80 s and 95 s.
            this.PowerUps.Add(new MultiUp(new Vector2(600, -100), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(80), 4));
            this.PowerUps.Add(new MultiUp(new Vector2(900, -100), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(80), 4));
            this.PowerUps.Add(new MultiUp(new Vector2(300, -100), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(85), 4));
            this.PowerUps.Add(new MultiUp(new Vector2(200, -100), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(88), 4));
            this.PowerUps.Add(new MultiUp(new Vector2(1000, -100), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(90), 4));
            this.PowerUps.Add(new MultiUp(new Vector2(700, -100), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(92), 4));
            this.PowerUps.Add(new MultiUp(new Vector2(400, -100), new Vector2(0, 40), Screen, TimeSpan.FromSeconds(95), 4));

            // Everything below is scheduled 35 s before its written time: 150 - 35 puts the next
            // multi-up and balloon master at 115 s.
            int spawnOffset = 35;

            // SuperBoss
            this.PowerUps.Add(new MultiUp(new Vector2(640, -100), new Vector2(0, 50), Screen, TimeSpan.FromSeconds(150 - spawnOffset), 5));
            this.Enemies.Add(new EnemyBallonMaster(new Vector2(640, 150), Screen, TimeSpan.FromSeconds(150 - spawnOffset), 12, 12, 1f, 1));

            // Three aliens at x 440, 640 and 840, from 640 + 200 × (i - 1), at 145 s.
            for (int i = 0; i < 3; i++)
                this.Enemies.Add(new EnemyLegoAlien(new Vector2(640 + 200 * (i - 1), -100), new Vector2(0, 60), Screen, TimeSpan.FromSeconds(180 - spawnOffset), Color.CadetBlue, Color.Cornsilk, 3, 0));

            // Later brick rows move at 30 instead of 50, at 158 s and, further down, 168 s.
            this.Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(193 - spawnOffset), 0, new Color(255, 40, 100)), 20, 2));
                        
            this.Enemies.Add(new EnemyLegoAlien(new Vector2(278, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(195 - spawnOffset), Color.White, new Color(255, 40, 100), 4, 0));
            this.Enemies.Add(new EnemyLegoAlien(new Vector2(1002, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(195 - spawnOffset), Color.White, new Color(255, 40, 100), 4, 0));
            // Each power-up starts 150 px above its alien at the same speed of 30, so it arrives 5
            // s behind it.
            this.PowerUps.Add(new DoubleProjectileRate(new Vector2(278, -250), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(195 - spawnOffset)));
            this.PowerUps.Add(new DoubleDamage(new Vector2(1002, -250), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(195 - spawnOffset)));


            this.Enemies.AddRange(EnemyLegoBrick.RectangleSpawn(new EnemyLegoBrick(new Vector2(640, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(203 - spawnOffset), 0, new Color(255, 40, 100)), 20, 2));
            
            this.Enemies.Add(new EnemyLegoAlien(new Vector2(278, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(205 - spawnOffset), Color.White, new Color(255, 40, 100), 4, 0));
            this.Enemies.Add(new EnemyLegoAlien(new Vector2(1002, -100), new Vector2(0, 30), Screen, TimeSpan.FromSeconds(205 - spawnOffset), Color.White, new Color(255, 40, 100), 4, 0));

            // Two stationary double-rate power-ups appear at the centre at 200 s, one second
            // before the kamikaze burst.
            this.PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 385), Vector2.Zero, Screen, TimeSpan.FromSeconds(235 - spawnOffset)));
            this.PowerUps.Add(new DoubleProjectileRate(new Vector2(640, 335), Vector2.Zero, Screen, TimeSpan.FromSeconds(235 - spawnOffset)));

            // Sixty kamikazes spawn 0.02 s apart from 201 s, the last at 201 + 59 × 0.02 = 202.18
            // s.
            for(int i = 0; i < 60; i++)
                this.Enemies.Add(new EnemyKamikaze(new Vector2(640, -50), Screen, TimeSpan.FromSeconds(236 + 0.02 * i - spawnOffset), Color.Yellow, 0f));

            // The multiplier toggles at 219 s, the same moment the boss spawns.
            MultiplierToggles.Add(TimeSpan.FromSeconds(254 - spawnOffset));

            // Added to Enemies like the rest, and also kept in the boss field for Completed.
            boss = new EnemyConfusionBoss(Screen, TimeSpan.FromSeconds(254 - spawnOffset), 3);
            this.Enemies.Add(boss);

            GridSwitchTimes.Add(TimeSpan.Zero);
            // With LevelDelay at 2 s this is 219 - 2 + 2 = 219 s, so the second grid switch lands
            // on the boss's spawn time.
            GridSwitchTimes.Add(boss.SpawnTime - TimeSpan.FromSeconds(2) + LevelDelay);
        }
    }
}
