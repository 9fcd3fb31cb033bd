/*
 * Power-up that adds a fixed health amount to every player in Players when activated, and draws a
 * floating label while Active is false.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class HealthPack : PowerUp
    {
        readonly float amount;
        readonly string text;
        readonly Vector2 origin;

        public HealthPack(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, float amount)
            : base(position, velocity, screen, spawnTime)
        {
            this.amount = amount;
            Duration = TimeSpan.FromSeconds(1d);
            // For amount 5 the label is two lines, +5 padded with spaces and then health. Half its
            // measured size makes the origin, which centres both lines on Position.
            text = "  +" + amount + "  \nhealth";
            origin = (Screen.ScreenManager.SmallFont.MeasureString(text)) / 2f;
        }

        public override void Activate()
        {
            base.Activate();

            // Each listed player gets the full amount, not a share, after the base activation
            // runs.
            for (int i = 0; i < Players.Count; i++)
            {
                Players[i].Health += amount;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!Active)
            {
                spriteBatch.DrawString(Screen.ScreenManager.SmallFont, text, Position, new Color(255, 80, 120), 0.0f, origin, Scale, SpriteEffects.None, 0);
            }
        }
    }
}
