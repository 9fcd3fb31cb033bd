using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    /// <summary>
    /// A centre with no body of its own. Its petals are separate enemies on the screen. It removes
    /// itself once the petal list is empty.
    /// </summary>
    class EnemyFlower : Enemy
    {
        const float airResistanceConstant = 0.02f;
        List<EnemyFlowerPetals> petals;
        float size;
        bool bossMode;

        /// <summary>
        /// A boss flower keeps one health, which its level waits on, until its last petal is gone.
        /// </summary>
        public bool BossMode
        {
            get { return bossMode; }
            set
            {
                bossMode = value;
                // Setting this to false also zeroes Health, even while petals remain.
                Health = value ? 1 : 0;
            }
        }

        /// <summary>
        /// A flower has no body of its own: only its petals collide.
        /// </summary>
        public override float Radius
        {
            get { return -500; }
        }

        /// <summary>
        /// Constructor for a Flower enemy
        /// </summary>
        /// <param name="position">The centre of the flower</param>
        /// <param name="velocity">The velocity of the centre</param>
        /// <param name="screen">The gameplay screen of the game</param>
        /// <param name="spawnTime">The time the flower spawned</param>
        /// <param name="size">The radius of the circle the petals turn on</param>
        /// <param name="petals">The number of petals</param>
        /// <param name="rotationSpeed">The angle the petals turn each update</param>
        /// <param name="charge">Charge of the petals</param>
        public EnemyFlower(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime,
                           float size, int petals = 5, float rotationSpeed = 0.02f, float charge = -3f)
            : base(position, velocity, screen, spawnTime)
        {
            this.size = size;
            // The argument only sets the list's capacity.
            this.petals = new List<EnemyFlowerPetals>(petals);
            for (int i = 0; i < petals; i++)
            {
                // The petals are spaced evenly. Five petals sit 2π/5, about 1.257 rad, apart.
                double flowerAngle = i * MathHelper.TwoPi / petals;
                this.petals.Add(new EnemyFlowerPetals(position + PetalOffset(flowerAngle), Vector2.Zero, screen, this,
                                                      charge, flowerAngle, rotationSpeed,
                                                      (byte)(255 * Random.NextDouble())));
            }
        }

        Vector2 PetalOffset(double flowerAngle)
        {
            return size * new Vector2((float)Math.Cos(flowerAngle), (float)Math.Sin(flowerAngle));
        }

        /// <summary>
        /// Drifts towards the nearest player and turns the petals around the centre.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (petals.Count > 0)
            {
                Player nearest = null;
                foreach (Player player in Screen.Players)
                {
                    // This picks the nearest player. With no players nothing pulls the flower, but
                    // drag still applies.
                    if (nearest == null ||
                        Vector2.Distance(player.Position, Position) < Vector2.Distance(nearest.Position, Position))
                        nearest = player;
                }
                if (nearest != null)
                {
                    Vector2 distance = nearest.Position - Position;
                    // A constant 300 pull towards that player, with the epsilon guarding against a
                    // zero distance.
                    AddForce(300 * distance / (distance.Length() + float.Epsilon));
                }
                AddForce(-airResistanceConstant * Velocity * Velocity.Length());

                // Captured before base.Update moves the centre, so the spring below aims at the
                // old slot.
                Vector2 oldPosition = Position;
                base.Update(gameTime);

                // A petal springs back to its place on the circle (magnets push it off) and is carried
                // along as that place turns and moves.
                foreach (EnemyFlowerPetals petal in petals)
                {
                    Vector2 place = oldPosition + PetalOffset(petal.flowerAngle);
                    // The spring force is 50 per unit of offset, so a petal 10 units off its slot
                    // gets 500.
                    petal.AddForce(50 * (place - petal.Position),
                                   -airResistanceConstant * petal.Velocity * petal.Velocity.Length());
                    petal.FlowerUpdate(gameTime);
                    // FlowerUpdate has already advanced flowerAngle. Adding the shift from old
                    // slot to new slot keeps the petal's spring offset while carrying it along.
                    petal.Position += Position + PetalOffset(petal.flowerAngle) - place;
                }
            }
            else
            {
                // This runs every frame until the flower is actually removed.
                Health = 0;
                RemoveFromScreen();
            }
        }

        /// <summary>
        /// The flower cannot be damaged, only its petals.
        /// </summary>
        public override bool DecreaseHealth(float damage)
        {
            // Always false. Damage goes only through each petal's own DecreaseHealth.
            return false;
        }

        /// <summary>
        /// Adds the flower and its petals to the screen.
        /// </summary>
        public override void AddToScreen()
        {
            // The flower is added first, then every petal, as its own enemy.
            base.AddToScreen();
            foreach (EnemyFlowerPetals petal in petals)
                Screen.AddEnemy(petal);
        }

        public void RemovePetal(EnemyFlowerPetals petal)
        {
            petals.Remove(petal);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The index is passed so the first two petals in the list draw a coloured layer
            // underneath.
            for (int i = 0; i < petals.Count; i++)
                petals[i].FlowerDraw(gameTime, spriteBatch, i);
        }
    }
}
