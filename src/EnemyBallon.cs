/*
 * Drives a balloon enemy that pulses its alpha between 100 and 255 and turns by a fixed random
 * amount on every update. A balloon without a master moves itself from the game frame's
 * acceleration through the base Update. A balloon with a master moves only when the master calls
 * MasterUpdate, which also pulls it toward its player. A deadly balloon picks a random player and
 * takes that player's colour when it is added to the screen, and only deadly balloons pass
 * projectile damage on to the base class.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class EnemyBallon : Enemy
    {
        public EnemyBallonMaster ballonMaster;

        public int alphaChange;
        float angleChange;
        public bool deadly;
        public Player player;

        Vector2 acceleration = Vector2.Zero;

        public EnemyBallon(Vector2 position, Vector2 velocity, GameplayScreen screen, Color color, float charge)
            : base(position, velocity, screen, TimeSpan.Zero)
        {
            this.HitScore = 80;
            this.KillScore = this.HitScore;
            this.Charge = charge;
            this.SetMagneticColor(color);

            // Next excludes its upper bound, so the pulse step is 1 to 4 alpha units per update,
            // and the random starting alpha keeps balloons from pulsing in step.
            alphaChange = Random.Next(1, 5);
            this.ColorAlpha = (byte)(255 * Random.NextDouble());

            // Centred on zero, so balloons turn either way; a random value of 0.3 gives 0.02
            // radians per update.
            this.angleChange = (0.5f - Random.NextFloat()) * 0.1f;

            this.CrashTime = TimeSpan.FromSeconds(0.1);

            this.Texture = this.Screen.Content.Load<Texture2D>("Sprites/ballon");
        }

        public override void Update(GameTime gameTime)
        {
            // Alpha bounces between 100 and 255: at 254 with a step of 3 it would reach 257, so it
            // is clamped to 255 and the step becomes -3. A starting alpha below 100 is clamped up
            // to 100 on the first update.
            int tempAlpha = this.ColorAlpha + this.alphaChange;
            if (tempAlpha > 255)
            {
                alphaChange = -alphaChange;
                tempAlpha = 255;
            }
            else if (tempAlpha < 100)
            {
                alphaChange = -alphaChange;
                tempAlpha = 100;
            }
            this.ColorAlpha = (byte)tempAlpha;
            this.Angle += angleChange;

            // With a master, only alpha and angle change here, and the movement waits for
            // MasterUpdate.
            if (ballonMaster == null)
            {
                this.AddForce(this.Screen.GameFrame.GetAcceleration(this), acceleration);
                base.Update(gameTime);
            }

            
        }

        public void MasterUpdate(GameTime gameTime)
        {
            this.AddForce(this.Screen.GameFrame.GetAcceleration(this), acceleration);
            // The pull applies only while the target is still in the screen's player list. Its
            // strength nears 100 at long range: a gap of 99 gives 100*99/100 = 99.
            if (this.Screen.Players.Contains(player))
            {
                Vector2 diff = player.Position - this.Position;
                this.AddForce(100 * diff / (diff.Length() + 1));
            }
            
            base.Update(gameTime);
        }

        public override void AddToScreen()
        {
            // Targets are chosen once, when the balloon joins the screen, and only if the screen
            // has players. The balloon takes its target's colour.
            if (this.deadly && this.player == null)
            {
                if (this.Screen.Players != null && this.Screen.Players.Count > 0)
                {
                    this.player = this.Screen.Players[Random.Next(0, this.Screen.Players.Count)];
                    this.Color = this.player.Color;
                }
            }
            base.AddToScreen();
        }

        protected override void RemoveFromScreen()
        {
            base.RemoveFromScreen();
            // Lets the master drop this balloon from its own list.
            if (ballonMaster != null)
                ballonMaster.RemoveBallon(this);
        }

        public override bool DecreaseHealthPlayer(float damage)
        {
            return base.DecreaseHealthPlayer(damage);
        }

        public override bool DecreaseHealthProjectile(float damage)
        {
            // A non-deadly balloon ignores projectile hits entirely.
            if (deadly)
                return base.DecreaseHealthProjectile(damage);
            else
                return false;
        }

        protected override void AddExplosion()
        {
            this.Screen.AddExplosion(new Explosion(Position, this.Screen, 50, Color, "ballon_explosion"));
        }
    }
}
