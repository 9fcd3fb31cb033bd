/*
 * A kamikaze enemy that drifts under quadratic air drag, gets pulled back toward the point (640,
 * 360) once it strays more than 1000 units away, and now and then dashes straight at the nearest
 * player. Each dash leaves a fading copy of the sprite at its start point. CircleSpawn builds
 * rings of these enemies around the same centre point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace MagneticWars
{
    class EnemyKamikaze : Enemy
    {
        /// <summary>
        /// Drag scale: the drag force is -k·|v|·v, so at speed 800 it has magnitude 0.0024·800·800
        /// = 1536 against the motion.
        /// </summary>
        private const float airResistanceConstant = 0.0024f;
        /// <summary>
        /// Where the last dash began; the fading copy is drawn here.
        /// </summary>
        private Vector2 shadowPosition;
        /// <summary>
        /// Alpha of that copy. A dash sets it to 70, and each update lowers it by 2, so it fades
        /// out in 35 updates.
        /// </summary>
        private byte shadowColorAlpha;

        public EnemyKamikaze(Vector2 position, GameplayScreen screen, TimeSpan spawnTime, Color color, float charge = 0) :
            base(position, Vector2.Zero, screen, spawnTime)
        {
            Health = 1;
            HitScore = 160;
            // Killing it scores the same 160 as a hit, and with Health 1 one hit is enough.
            KillScore = HitScore;
            AngularVelocity = 1f;
            Texture = Screen.Content.Load<Texture2D>("Sprites/kamikaze");
            Charge = charge;
            SetMagneticColor(color);
        }

        public override void Update(GameTime gameTime)
        {
            List<Player> players = Screen.Players;
            // The force grows with the square of the speed, which caps how fast the enemy can
            // drift after a dash.
            Vector2 airResistance = -1*EnemyKamikaze.airResistanceConstant*Velocity.Length()*Velocity;
            AddForce(airResistance);
            Vector2 v = new Vector2(640,360) - Position;
            // The pull only acts beyond 1000 units from the centre. It always has magnitude 500,
            // whatever the distance.
            if (v.Length() > 1000)
            {
                AddForce(500*v/v.Length());
            }
            // Both forces are added before base.Update runs for this frame.
            base.Update(gameTime);
            // There is about a 1% chance per update of a dash, and none while no players are
            // present.
            if (Random.NextDouble() > 0.99 && players.Count > 0)
            {
                // Starts as a vector of length about 14142, so any player nearer than that
                // replaces it. If none is nearer, the dash heads along (10000, 10000).
                var closest = new Vector2(10000, 10000);
                foreach (var p in players)
                {
                    var diff = p.Position - Position;
                    if (diff.Length() < closest.Length())
                    {
                        closest = diff;
                    }
                }
                // Sets the velocity directly to speed 800 toward the chosen player. Drag then
                // slows it again on later updates.
                Velocity = 800*closest/closest.Length();
                shadowPosition = Position;
                shadowColorAlpha = 70;
                Screen.AudioManager.PlayCue("kamikaze_attack");
            }
            // The subtraction is done in int before the cast, so the alpha floors at 0 rather than
            // wrapping to 254.
            shadowColorAlpha = (byte) Math.Max(0, shadowColorAlpha - 2);
        }

        protected override void AddExplosion()
        {
            Screen.AddExplosion(new Explosion(Position, Screen, 50, Color, "kamikaze_explosion"));
        }

        /// <summary>
        /// Places numberOfKamikazes copies evenly on a circle around (640, 360). For example, 4 at
        /// radius 200 sit at (840,360), (640,560), (440,360) and (640,160). The template's Position
        /// is overwritten on each pass and ends at the last slot.
        /// </summary>
        public static List<Enemy> CircleSpawn(EnemyKamikaze enemy, int numberOfKamikazes, int radius)
        {
            var list = new List<Enemy>();
            for (int z = 0; z < numberOfKamikazes; z++)
            {
                double angle = z*2*Math.PI/numberOfKamikazes;
                enemy.Position = radius*new Vector2((float) Math.Cos(angle), (float) Math.Sin(angle)) +
                               new Vector2(640, 360);
                EnemyKamikaze newEnemy = new EnemyKamikaze(enemy.Position, enemy.Screen, enemy.SpawnTime, enemy.Color,
                                                           enemy.Charge);
                newEnemy.Charge = enemy.Charge;
                list.Add(newEnemy);
            }
            return list;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The copy is drawn before the sprite so it lies underneath, using the live Angle with
            // a white tint at the shadow alpha.
            spriteBatch.Draw(Texture, shadowPosition, null, new Color((byte) 255, (byte) 255, (byte) 255,
                shadowColorAlpha), Angle, TextureOrigin, Scale, SpriteEffects.None, 0f);
            base.Draw(gameTime, spriteBatch);
        }
    }
}
