/*
 * Power-up that raises every listed player's multiplier by a whole amount when activated, drawn as
 * a green label while Active is false.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class MultiUp : PowerUp
    {
        readonly int amount;
        readonly string text;
        readonly Vector2 origin;

        public MultiUp(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, int amount)
            : base(position, velocity, screen, spawnTime)
        {
            Duration = TimeSpan.FromSeconds(1d);
            this.amount = amount;
            // For amount 2 the label reads +2 above multi. Half its measured size gives the
            // origin, centring it on Position.
            text = " +" + amount + "\nmulti";
            origin = (Screen.ScreenManager.SmallFont.MeasureString(text)) / 2f;
        }

        public override void Activate()
        {
            base.Activate();

            // Each player receives the full amount, after the base activation runs.
            for (int i = 0; i < Players.Count; i++)
            {
                Players[i].Multiplier += amount;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!Active)
            {
                spriteBatch.DrawString(Screen.ScreenManager.SmallFont, text, Position, new Color(40, 255, 40), 0.0f, origin, Scale, SpriteEffects.None, 0);
            }
        }
    }
}
