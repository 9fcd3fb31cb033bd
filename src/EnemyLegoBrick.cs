/*
 * Defines a one-hit brick enemy that slows under quadratic drag, pulses its alpha and removes
 * itself once it leaves the screen after having been on it. It also has static factories that
 * build groups of bricks as chains, grids, hollow boxes, rings and figures drawn from integer
 * grids. When a brick's alien field is set, its hits, scoring and hit flash go through that
 * EnemyLegoAlien, and drag is skipped. The factories read position, velocity, charge, color and
 * texture width from a template brick and return new bricks, never the template itself.
 * SetWayPoints can then give every brick in a group one shared path, shifted by each brick's own
 * offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace MagneticWars
{
    class EnemyLegoBrick : Enemy
    {
        /// <summary>
        /// Signed per-frame alpha step, drawn once from Random.Next(1,5); Update flips its sign at
        /// the 100 and 255 bounds, so the alpha bounces between them.
        /// </summary>
        private int alphaChange;

        /// <summary>
        /// Becomes true on the first update the brick is on screen; only then does leaving the
        /// screen remove it, so bricks spawned off screen can fly in first.
        /// </summary>
        public bool inAction;

        /// <summary>
        /// Owning figure, or null for a free brick; when set, drag is skipped and damage, score and
        /// the hit flash come from it.
        /// </summary>
        public EnemyLegoAlien alien;

        /// <summary>
        /// Coefficient k of the drag force -k*v*|v|; the constructor zeroes it for uncharged
        /// bricks, and RandomSpawn zeroes it for every brick it makes.
        /// </summary>
        public float airResistanceConst = 0.002f;

        public EnemyLegoBrick(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, float charge, Color color) :
            base(position, velocity, screen, spawnTime)
        {
            // One hit point, so any positive damage of 1 or more destroys the brick through
            // DecreaseHealth.
            Health = 1f;
            HitScore = 30;
            KillScore = HitScore;
            Charge = charge;
            if(charge==0)
            {
                airResistanceConst = 0f;
            }
            Texture = Screen.Content.Load<Texture2D>("Sprites/snake");
            Color=color;
            SetMagneticColor(color);
            alphaChange=Random.Next(1,5);
            // The starting alpha can be under 100; the first Update then snaps it to 100 and
            // reverses alphaChange.
            ColorAlpha = (byte)(255*Random.NextDouble());



            CrashTime = TimeSpan.FromMilliseconds(100.0);
        }

        public override void Update(GameTime gameTime)
        {
            // Quadratic drag, applied only to free bricks. With k = 0.002 and velocity (100, 0),
            // the force is -0.002 * (100, 0) * 100 = (-20, 0).
            if(alien==null)
            {
                AddForce(-airResistanceConst*Velocity*Velocity.Length());
            }
            // Worked bounce: alpha 253 with step +4 gives 257, which is clamped to 255, and the
            // step becomes -4; on the way down, 102 - 4 = 98 is clamped to 100, and the step
            // becomes +4.
            int newAlpha=ColorAlpha+alphaChange;
            if(newAlpha>255)
            {
                alphaChange = -alphaChange;
                newAlpha=255;
            }
            else if (newAlpha<100)
            {
                alphaChange=-alphaChange;
                newAlpha=100;
            }
            ColorAlpha=(byte) newAlpha;
            // The base update runs after the force is added and before the off-screen test, so the
            // test sees this frame's new position.
            base.Update(gameTime);


            if(!OutOfScreen)
            {
                inAction = true;
            }
            else
            {
                // Before removal, the brick is detached from its figure, so the figure stops
                // tracking a brick that is gone.
                if(OutOfScreen&&inAction)
                {
                    if(alien!=null)
                    alien.RemoveBrick(this);
                    RemoveFromScreen();
                }
            }
            

        }

        /// <summary>
        /// Projectile damage on a brick that belongs to a figure is passed to the figure's
        /// DecreaseHealth, and its result is returned instead of this brick's.
        /// </summary>
        public override bool DecreaseHealthProjectile(float damage)
        {
            if (alien != null)
                return alien.DecreaseHealth(damage);
            else
                return base.DecreaseHealthProjectile(damage);
        }

        public override bool DecreaseHealth(float damage)
        {
            Health -= damage;
            // On death, the explosion is only shown while on screen, but removal and detaching
            // from the figure happen either way. Returns true when health has reached zero.
            if (Health <= 0.0f)
            {
                if (!OutOfScreen)
                    Screen.AddExplosion(new Explosion(Position, Screen, 20, Color,"explosion_short",0.02f));
                RemoveFromScreen();
                if (alien != null)
                    alien.RemoveBrick(this);
            }
            return Health <= 0.0f;
        }

        /// <summary>
        /// A brick in a figure reports the figure's score for the damage, so hits on any of its
        /// bricks are scored as hits on the figure.
        /// </summary>
        public override int GetScore(float damage)
        {
            if (alien != null)
                return alien.GetScore(damage);
            else
                return base.GetScore(damage);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (alien != null)
            {
                // While the figure's hitTimer is positive, each of its bricks draws with inverted
                // color, so the whole figure flashes together.
                if (alien.hitTimer > TimeSpan.Zero)
                {
                    spriteBatch.Draw(Texture, Position, null, Color.Invert(), Angle, TextureOrigin, Scale, SpriteEffects.None, 0);
                }
                else
                {
                    base.Draw(gameTime, spriteBatch);
                }
            }
            else
            {
                base.Draw(gameTime, spriteBatch);
            }
            
        }

        /// <summary>
        /// Builds a chain of numberOfBricks bricks starting at the template's position, each placed
        /// one step of brickSize + distance up, right or down from the one before. A count of 1 or
        /// less returns just the first brick.
        /// </summary>
        public static List<Enemy> RandomSpawn(EnemyLegoBrick enemy,int numberOfBricks,int distance)
        {
            List<Enemy> enemyList = new List<Enemy>();
            
            // Last direction taken: 0 up, 1 right, 2 down. It starts at 1, so the first choice may
            // be any of the three.
            int previousEdge = 1;
            EnemyLegoBrick firstEnemy = new EnemyLegoBrick(enemy.Position, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge, enemy.Color);
            firstEnemy.airResistanceConst = 0f;
            enemyList.Add(firstEnemy);
           
            int brickSize=enemy.Texture.Width;

            for (int i = 1; i < numberOfBricks; i++)
            {
                int edgeInt = 0;
                // After up, only up or right may follow; after down, only right or down. The chain
                // therefore never turns straight back onto the previous brick.
                if(previousEdge==0)
                {
                    edgeInt = enemy.Random.Next(0, 2);
                }
                else if(previousEdge==1)
                {
                    edgeInt = enemy.Random.Next(0, 3);
                }
                else
                {
                    edgeInt = enemy.Random.Next(1, 3);
                }
                Vector2 newPosition = Vector2.Zero;
                if(edgeInt==0)
                {
                    // Going up is refused when the new Y would be 72 or less (8 + 32 + 32); the
                    // step turns right instead, and that is recorded as the direction taken.
                    if((enemyList[i-1].Position+new Vector2(0,-brickSize-distance)).Y>(0+8+32+32))
                        newPosition=enemyList[i-1].Position+new Vector2(0,-brickSize-distance);
                    else
                    {
                        newPosition = enemyList[i - 1].Position + new Vector2(brickSize+distance, 0);
                        edgeInt = 1;
                    }
                }
                else if(edgeInt==1)
                {
                    newPosition =enemyList[i - 1].Position + new Vector2(brickSize+distance, 0);
                }
                else
                {
                    // Going down is refused when the new Y would reach the screen height minus 72;
                    // the step turns right instead.
                    if ((enemyList[i - 1].Position + new Vector2(0, brickSize + distance)).Y < (MainGame.TargetResolutionHeight - 8 - 32 - 32))
                        newPosition = enemyList[i - 1].Position + new Vector2(0, brickSize + distance);
                    else
                    {
                        edgeInt = 1;
                        newPosition = enemyList[i - 1].Position + new Vector2(brickSize + distance, 0);
                    }
                }
                // The direction stored here is the one actually used after any forced right turn,
                // so the next choice is limited by it.
                previousEdge = edgeInt;

                EnemyLegoBrick next = new EnemyLegoBrick(newPosition, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge, enemy.Color);
                next.airResistanceConst = 0f;


                enemyList.Add(next);
            }

            return enemyList;
        }


        public static List<Enemy> RectangleSpawn(EnemyLegoBrick enemy,int numberOfBricksX,int numberOfBricksY)
        {
            List<Enemy> enemyList = new List<Enemy>();
            int interval = 4;
            int brickSize = enemy.Texture.Width;
            // Offset that centers the grid on the template position. Integer math: with brickSize
            // 32, interval 4 and 4 columns, -(36 * 3) / 2 = -54, so X offsets are -54, -18, 18 and
            // 54.
            Vector2 vectorToCenter = new Vector2(-(brickSize + interval) * (numberOfBricksX-1) / 2,-(brickSize+interval)*(numberOfBricksY-1)/2);
          
            for(int j=0;j<numberOfBricksY;j++)
            {
                for(int i=0;i<numberOfBricksX;i++)
                {
                    Vector2 newPosition = vectorToCenter+ enemy.Position + new Vector2(i*(brickSize+interval),j*(brickSize+interval));
                   
                    
                    enemyList.Add(new EnemyLegoBrick(newPosition, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge,enemy.Color));
                    
                }
            }
            
            return enemyList;
        }

        public static List<Enemy> RectangleSpawnTop(EnemyLegoBrick enemy, int numberOfBricksX, int numberOfBricksY)
        {
            List<Enemy> enemyList = new List<Enemy>();
            int interval = 4;
            int brickSize = enemy.Texture.Width;
            // Only X is centered; the top row sits at the template's Y, and further rows grow
            // downward.
            Vector2 vectorToCenter = new Vector2(-(brickSize + interval) * (numberOfBricksX - 1) / 2, 0);

            for (int j = 0; j < numberOfBricksY; j++)
            {
                for (int i = 0; i < numberOfBricksX; i++)
                {
                    Vector2 newPosition = vectorToCenter + enemy.Position + new Vector2(i * (brickSize + interval), j * (brickSize + interval));


                    enemyList.Add(new EnemyLegoBrick(newPosition, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge, enemy.Color));

                }
            }

            return enemyList;
        }

        public static List<Enemy> RectangleSpawnBottom(EnemyLegoBrick enemy, int numberOfBricksX, int numberOfBricksY)
        {
            List<Enemy> enemyList = new List<Enemy>();
            int interval = 4;
            int brickSize = enemy.Texture.Width;
            // Centers X and moves the grid up by a full height, so the bottom row sits at the
            // template's Y.
            Vector2 vectorToCenter = new Vector2(-(brickSize + interval) * (numberOfBricksX - 1) / 2, -(brickSize + interval) * (numberOfBricksY - 1));

            for (int j = 0; j < numberOfBricksY; j++)
            {
                for (int i = 0; i < numberOfBricksX; i++)
                {
                    Vector2 newPosition = vectorToCenter + enemy.Position + new Vector2(i * (brickSize + interval), j * (brickSize + interval));


                    enemyList.Add(new EnemyLegoBrick(newPosition, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge, enemy.Color));

                }
            }

            return enemyList;
        }

        public static List<Enemy> BoxSpawn(EnemyLegoBrick enemy, int numberOfBricksX, int numberOfBricksY)
        {
            List<Enemy> enemyList = new List<Enemy>();
            int interval = 4;
            int brickSize = enemy.Texture.Width;
            Vector2 vectorToCenter = new Vector2(-(brickSize + interval) * (numberOfBricksX - 1) / 2, -(brickSize + interval) * (numberOfBricksY - 1) / 2);

            // Top and bottom edges: j = 0 gives the top row, and j = 1 moves the row down by
            // (numberOfBricksY - 1) steps to the bottom row.
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < numberOfBricksX; i++)
                {
                    Vector2 newPosition = vectorToCenter + enemy.Position + new Vector2(i * (brickSize + interval), j*(brickSize+interval)*(numberOfBricksY-1));


                    enemyList.Add(new EnemyLegoBrick(newPosition, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge, enemy.Color));

                }
            }
            // Left and right columns without their corner bricks, which the row pass already
            // placed. A 4 by 3 box gives 8 + 2 = 10 bricks, that is 2 * X + 2 * (Y - 2).
            for (int j = 0; j < 2; j++)
            {
                for (int i = 1; i < numberOfBricksY-1; i++)
                {
                    Vector2 newPosition = vectorToCenter + enemy.Position + new Vector2(j * (brickSize + interval)*(numberOfBricksX-1), i * (brickSize + interval));


                    enemyList.Add(new EnemyLegoBrick(newPosition, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge, enemy.Color));

                }
            }

            return enemyList;
        }

        public static List<Enemy> CircleSpawn(Vector2 origin, Vector2 velocity, float radius, int distance, float speed, float charge, Color color, GameplayScreen screen, TimeSpan spawnTime)
        {
            List<Enemy> enemyList = new List<Enemy>();
            // Throwaway brick, built only to read Radius for the spacing; it is never added to the
            // list.
            EnemyLegoBrick enemy = new EnemyLegoBrick(Vector2.Zero, Vector2.Zero, screen, spawnTime, 0, color);
            double angle = 0;
            // Number of bricks whose width plus gap fits on the circumference. With radius 200,
            // distance 10 and a brick radius of 16, 1256.6 / 42 = 29.9 gives 29 bricks, placed
            // every 2π/29 radians.
            double distanceAngle = (2* Math.PI *radius)/(distance+2*enemy.Radius);
            int numberToSpawn = (int)distanceAngle;
            
            for (int i=0;i<numberToSpawn;i++)
            {
                angle = i * 2 * Math.PI / numberToSpawn;


                Vector2 position = radius *new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) + origin;
                Vector2 direction = origin - position;
                // Normalizes the direction toward the origin; float.Epsilon keeps a zero-length
                // vector from dividing by zero.
                direction /= direction.Length()+float.Epsilon;
                // Each brick moves inward at the given speed, plus the shared velocity, so the
                // ring shrinks while the group drifts together.
                enemyList.Add(new EnemyLegoBrick(position, speed*direction + velocity, screen, spawnTime, charge, color));
            }
            return enemyList;
        }

        /// <summary>
        /// Lays out the figure from Shapes(shapeNumber), centered on the template's position with
        /// step brickSize + distance. The rows of the array are Y, and its columns are X.
        /// </summary>
        public static List<EnemyLegoBrick> AlienSpawn(EnemyLegoBrick enemy, int distance, Color eyeColor, int shapeNumber)
        {
            List<EnemyLegoBrick> enemyList = new List<EnemyLegoBrick>();
            int brickSize = enemy.Texture.Width;


            int[,] shape = Shapes(shapeNumber);

            // GetUpperBound gives length - 1, the number of steps between the first and last cell.
            // A 7 by 9 grid is therefore offset by -4 steps in X and -3 steps in Y, with integer
            // division.
            Vector2 vectorToCenter = new Vector2(-(brickSize + distance) * shape.GetUpperBound(1) / 2, -(brickSize + distance) * shape.GetUpperBound(0) / 2);

            for (int j = 0; j <= shape.GetUpperBound(0); j++)
            {
                for (int i = 0; i <= shape.GetUpperBound(1); i++)
                {
                    // Cell codes: 1 leaves a gap, 0 makes a brick recolored with eyeColor, and any
                    // other value makes a plain brick.
                    if (shape[j, i] != 1)
                    {
                        Vector2 newPosition = vectorToCenter + enemy.Position + new Vector2((brickSize + distance) * i, (brickSize + distance) * j);

                        EnemyLegoBrick nextBrick = new EnemyLegoBrick(newPosition, enemy.Velocity, enemy.Screen, enemy.SpawnTime, enemy.Charge, enemy.Color);
                        if (shape[j, i] == 0)
                        {



                            // Only Color is replaced; the constructor has already called
                            // SetMagneticColor with the template color, so the eye bricks keep
                            // that magnetic color.
                            nextBrick.Color = eyeColor;


                        }
                        enemyList.Add(nextBrick);
                    }

                }
            }
            return enemyList;
        }


        /// <summary>
        /// Returns the layout grid for shapeNumber 1 to 25, using the codes AlienSpawn reads.
        /// Shapes 6 to 24 each hold four plain bricks and no eye cells; any other number gives a 0
        /// by 0 array, for which AlienSpawn returns an empty list.
        /// </summary>
        public static int[,] Shapes(int shapeNumber)
        {

            if (shapeNumber == 1)
            {
                int[,] shapeAlien = {   {1 , 1, 8, 1, 1, 1, 8, 1, 1},
                                    {1 , 1, 1, 8, 1, 8, 1, 1, 1},
                                    {1 , 1, 8, 8, 8, 8, 8, 1, 1},
                                    {1 , 8, 8, 8, 8, 8, 8, 8, 1},
                                    {1 , 8, 0, 0, 8, 0, 0, 8, 1},
                                    {8 , 1, 8, 8, 8, 8, 8, 1, 8},
                                    {1 , 1, 1, 8, 8, 8, 1, 1, 1}
                                    };
                return shapeAlien;
            }
            else if (shapeNumber == 2)
            {
                int[,] shapeSpider = {   {8 , 8, 8, 8, 8 },
                                     {8 , 8, 8, 8, 8 },
                                     {8 , 0, 8, 0, 8 },
                                     {1 , 8, 8, 8, 1 },
                                     {8 , 1, 1, 1, 8 }
                                    };
                return shapeSpider;
            }
            else if (shapeNumber == 3)
            {
                int[,] shapeMagneticWars = {   {8 , 1, 1, 1, 8 },
                                     {1 , 8, 1, 8, 1 },
                                     {1 , 8, 1, 8, 1 },
                                     {1 , 8, 8, 8, 1 },
                                     {8 , 0, 8, 0, 8 },
                                     {1 , 8, 8, 8, 1 },
                                     {1 , 1, 8, 1, 1 }
                                    };
                return shapeMagneticWars;
            }
            else if (shapeNumber == 4)
            {
                int[,] shapeInvader = {   {1 , 1, 1, 8, 1, 8, 1, 1, 1},
                                     {1 , 1, 8, 8, 8, 8, 8, 1, 1 },
                                     {1 , 1, 8, 0, 8, 0, 8, 1, 1 },
                                     {1 , 8, 8, 8, 8, 8, 8, 8, 1 },
                                     {8 , 1, 8, 8, 1, 8, 8, 1, 8 },
                                     {1 , 1, 1, 8, 1, 8, 1, 1, 1 }
                                    };
                return shapeInvader;
            }
            else if(shapeNumber==5)
            {
                int[,] gameOver = {{8,1,1,1,1,1,1,8,1,1,1,8,1,1,1,1,1,1,8},
            {1,8,1,1,1,1,1,1,8,8,8,1,1,1,1,1,1,8,1},
            {1,8,1,1,1,1,8,8,8,8,8,8,8,1,1,1,1,8,1},
            {1,1,8,8,1,8,8,8,8,8,8,8,8,8,1,8,8,1,1},
            {1,1,1,1,8,8,8,0,0,8,0,0,8,8,8,1,1,1,1},
            {1,1,1,1,8,8,8,8,0,8,0,8,8,8,8,1,1,1,1},
            {1,1,8,8,1,8,8,8,8,8,8,8,8,8,1,8,8,1,1},
            {1,8,1,1,1,1,8,8,8,8,8,8,8,1,1,1,1,8,1},
            {1,8,1,1,1,1,8,8,8,8,8,8,8,1,1,1,1,8,1},
            {8,1,1,1,1,1,1,8,1,8,1,8,1,1,1,1,1,1,8},
            {1,1,1,1,1,1,1,1,1,8,1,1,1,1,1,1,1,1,1}
                                };
                return gameOver;
            }
            else if (shapeNumber == 6)
            {
                int[,] shape = {   { 8 ,8, 8, 8 }
                                    };
                return shape;
            }
            else if (shapeNumber == 7)
            {
                int[,] shape = {   { 8  },
                                    { 8 },
                                    { 8 },
                                    { 8 }
                                    };
                return shape;
            }
            else if (shapeNumber == 8)
            {
                int[,] shape = {   { 8 ,8 },
                                    { 8 ,8}
                                    };
                return shape;
            }
            else if (shapeNumber == 9)
            {
                int[,] shape = {   { 8 ,8, 1},
                                    { 1 ,8, 8}
                                    };
                return shape;
            }
            else if(shapeNumber==10)
            {
                int[,] shape = {   { 1 ,8},
                                    { 8 ,8},
                                    { 8,1}
                                    };
                return shape;
            }
            else if(shapeNumber==11)
            {
                int[,] shape = {   { 1 ,8, 8},
                                    { 8 ,8,1}
                                    };
                return shape;
            }
            else if(shapeNumber==12)
            {
                int[,] shape = {   { 8 ,1},
                                    { 8 ,8},
                                    { 1, 8}
                                    };
                return shape;
            }
            else if(shapeNumber==13)
            {
                int[,] shape = {   { 8 ,1},
                                    { 8 ,8},
                                    { 8, 1}
                                    };
                return shape;
            }
            else if(shapeNumber==14)
            {
                int[,] shape = {   { 1 ,8},
                                    { 8 ,8},
                                    { 1, 8}
                                    };
                return shape;
            }
            else if(shapeNumber==15)
            {
                int[,] shape = {   { 1,8,1 },
                                    {8 ,8,8}
                                    };
                return shape;
            }
            else if(shapeNumber==16)
            {
                int[,] shape = {   { 8,8,8},
                                    {1 ,8,1}
                                    };
                return shape;
            }
            else if(shapeNumber==17)
            {
                int[,] shape = {   { 8,1,1},
                                    {8 ,8,8}
                                    };
                return shape;
            }
            else if(shapeNumber==18)
            {
                int[,] shape = {   { 8,8,8},
                                    {1 ,1,8}
                                    };
                return shape;
            }
            else if(shapeNumber==19)
            {
                int[,] shape = {   { 1 ,8},
                                    { 1 ,8},
                                    { 8 ,8}
                                    };
                return shape;
            }
            else if (shapeNumber == 20)
            {
                int[,] shape = {   { 8 ,8},
                                    { 8 ,1},
                                    { 8, 1}
                                    };
                return shape;
            }
            else if (shapeNumber == 21)
            {
                int[,] shape = {   { 1 ,1 ,8},
                                    { 8 ,8,8}
                                    };
                return shape;
            }
            else if(shapeNumber==22)
            {
                int[,] shape = {   { 8,8,8},
                                    {8 ,1,1}
                                    };
                return shape;
            }
            else if (shapeNumber == 23)
            {
                int[,] shape = {   { 8 ,1},
                                    { 8 ,1},
                                    { 8 ,8}
                                    };
                return shape;
            }
            else if(shapeNumber==24)
            {
                int[,] shape = {   { 8 ,8},
                                    { 1 ,8},
                                    { 1, 8}
                                    };
                return shape;
            }
            else if(shapeNumber==25)
            {
                int[,] shape = {   { 1 ,8 ,1,1,1,8,1},
                                    { 8 ,8,8,1,8,8,8},
                                    { 8 ,8,0,8,0,8,8},
                                    { 1 ,8,8,8,8,8,1},
                                    { 1 ,1,8,0,8,1,1},
                                    { 1 ,1,1,8,1,1,1}
                                    };
                return shape;
            }

            return new int[0,0];

        }



        /// <summary>
        /// Gives each enemy its own WaypointSystem on the same path, shifted by the enemy's offset
        /// from referencePosition, so the group keeps its layout. With reference (640, 100), an
        /// enemy at (676, 100) and waypoint (640, 400), the enemy gets (676, 400). The list passed
        /// in is returned as it is.
        /// </summary>
        public static List<Enemy> SetWayPoints(List<Enemy> enemyList,List<Vector2> waypoints,bool repeat,Vector2 referencePosition)
        {
            foreach(Enemy enemy in enemyList)
            {
                List<Vector2> localWaypoints = new List<Vector2>();
                foreach(Vector2 localPoint in waypoints)
                {
                    localWaypoints.Add(enemy.Position-referencePosition+localPoint);
                }

                enemy.WaypointSystem= new WaypointSystem(enemy, localWaypoints, repeat);
            }
            return enemyList;

        }
    }
}
