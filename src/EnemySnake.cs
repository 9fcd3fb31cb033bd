using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemySnake : Enemy
    {
        const float airResistanceConstant = 0.02f;
        public List<EnemySnakeLinks> links;
        float original_length;
        int sleeptime;
        //Pointer to a boss
        public Enemy boss;

        /// <summary>
        /// Constructor for a Snake enemy
        /// </summary>
        /// <param name="position">The position of the snake</param>
        /// <param name="velocity">The velocity of the snake</param>
        /// <param name="screen">The gameplay screen of the game</param>
        /// <param name="spawnTime">The time the snake spawned</param>
        /// <param name="length">The number of snake links of the snake</param>
        /// <param name="predefinedCharge">Charge of the snake</param>
        public EnemySnake(Vector2 position, Vector2 velocity, GameplayScreen screen, 
                         TimeSpan spawnTime, int length = 10, float predefinedCharge = 0)
            : base(position, velocity, screen, spawnTime)
        {
            original_length = length;
            sleeptime = 20;

            links = new List<EnemySnakeLinks>();
            for (int i = 0; i < length; i++)
            {
                EnemySnakeLinks link = new EnemySnakeLinks(new Vector2(position.X, position.Y),
                                                             Vector2.Zero, screen, this, predefinedCharge,
                                                             (byte)(255 * Random.NextDouble()));
                links.Add(link);
            }

            //The snake is not connected to a boss by default
            boss = null;
        }

        /// <summary>
        /// Updates the snake.
        /// </summary>
        /// <param name="gameTime">An instance of GameTime</param>
        public override void Update(GameTime gameTime)
        {
            if (links.Count > 0)
            {
                //Smallest distance to a player
                Vector2 minDistance = new Vector2(1280, 720);
                foreach (Player player in Screen.Players)
                {
                    Vector2 dis = player.Position - links[0].Position;
                    if (dis.Length() < minDistance.Length())
                        minDistance = dis;
                }

                //Move the snake according to the flying principle
                if (sleeptime == 20)
                {
                    // The pull toward the nearest player has a constant magnitude of 4500,
                    // whatever the distance.
                    Vector2 attraction = 4500 * minDistance / minDistance.Length();
                    links[0].AddForce(attraction);
                    // Quadratic drag opposite the velocity. A speed of 100 gives a force of 200.
                    Vector2 AirResistance = -airResistanceConstant * links[0].Velocity * links[0].Velocity.Length();
                    links[0].AddForce(AirResistance);
                    if (Random.NextDouble() > 0.98)
                        sleeptime--;
                }
                else
                {
                    sleeptime--;
                    if (sleeptime == 0)
                        sleeptime = 20;
                }
                links[0].SnakeUpdate(gameTime);

                // Each link follows the one before it through a spring of stiffness 50 on the gap.
                // Link i reads link i-1's position already updated on this update, so the order
                // matters.
                for (int i = 1; i < links.Count; i++)
                {
                    Vector2 distanceToNext = links[i - 1].Position - links[i].Position;
                    Vector2 spring = 50 * distanceToNext;
                    links[i].AddForce(spring);
                    Vector2 restDrag = -airResistanceConstant * links[i].Velocity * links[i].Velocity.Length();
                    links[i].AddForce(restDrag);

                    // Add some randomness
                    if (Random.NextDouble() > 0.995)
                        links[i].AddForce(new Vector2(60000 * (0.5f - Random.NextFloat()),
                                                      60000 * (0.5f - Random.NextFloat())));

                    links[i].SnakeUpdate(gameTime);
                }
            }
            else
            {
                // Once every link is gone, the snake itself leaves the screen.
                Screen.RemoveEnemy(this);
            }
        }

        /// <summary>
        /// The snake cannot be damaged.
        /// </summary>
        public override bool DecreaseHealth(float damage)
        {
            // Never changes health and always reports false.
            return false;
        }

        /// <summary>
        /// Adds the snake to the screen. If the snake is connected to a boss,
        /// the snake is moved directly above the boss.
        /// </summary>
        public override void AddToScreen()
        {
            base.AddToScreen();
            foreach (EnemySnakeLinks link in links)
            {
                // Links of a boss-attached snake all start at the boss position.
                if (boss != null)
                    link.Position = boss.Position;
                Screen.AddEnemy(link);
            }
            
            // Leads to less hickups
            Position = new Vector2(-666, -666);
        }

        /// <summary>
        /// Removes a link from the snake
        /// </summary>
        /// <param name="link">The link which should be removed</param>
        public void RemoveLink(EnemySnakeLinks link)
        {
            links.Remove(link);
        }

        /// <summary>
        /// Draws the Snake on the screen.
        /// </summary>
        /// <param name="gameTime">An instance of GameTime</param>
        /// <param name="spriteBatch">An instance of SpriteBatch</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Texture2D texture = Screen.Content.Load<Texture2D>("Sprites/pixel");
            // Draw random lines between the links to make things more scary
            for (int i = 1; i < links.Count; i++)
            {
                Vector2 toPreviousLink = links[i - 1].Position - links[i].Position;
                int length = (int)toPreviousLink.Length();
                // A 1-pixel-high bar as long as the gap, drawn from link i and rotated toward link
                // i-1.
                Rectangle rect = new Rectangle((int)links[i].Position.X, (int)links[i].Position.Y, length, 1);
                float ang = (float)Math.Atan2(toPreviousLink.Y, toPreviousLink.X);
                Color col = Color;
                col.A = (byte)150;
                spriteBatch.Draw(texture, rect, null, col, ang, Vector2.Zero, SpriteEffects.None, 0f);
            }
            for (int i = 0; i < links.Count; i++)
                links[i].SnakeDraw(gameTime, spriteBatch);
        }
    }
}
