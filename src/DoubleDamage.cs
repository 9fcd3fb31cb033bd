using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class DoubleDamage : PowerUp
    {
        const string text = "  2x\ndamage";
        readonly Vector2 origin;

        /// <summary>
        /// Constructor of the DoubleDamage powerup
        /// </summary>
        /// <param name="position">The position of the power up</param>
        /// <param name="velocity">The velocity of the power up</param>
        /// <param name="screen">The gameplay screen of the game</param>
        /// <param name="spawnTime">The time the power up spawned</param>
        public DoubleDamage(Vector2 position, Vector2 velocity,
            GameplayScreen screen, TimeSpan spawnTime)
            : base(position, velocity, screen, spawnTime)
        {
            Duration = TimeSpan.FromSeconds(10);
            // Half the measured size of the two-line label, so drawing with this origin centers
            // the text on Position.
            origin = Screen.ScreenManager.SmallFont.MeasureString(text) / 2;
        }

        /// <summary>
        /// Activates the power up
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            // Players is filled by base.Activate, so the base call has to come first or no player
            // is doubled.
            for (int i = 0; i < Players.Count; i++)
                Players[i].Damage *= 2;
        }

        /// <summary>
        /// Deactivates the power up
        /// </summary>
        protected override void Deactivate()
        {
            base.Deactivate();
            // Halves the same players that were doubled, so each Damage goes back to its earlier
            // value.
            for (int i = 0; i < Players.Count; i++)
                Players[i].Damage /= 2;
        }

        /// <summary>
        /// Draws the power up
        /// </summary>
        /// <param name="gameTime">An instance of GameTime</param>
        /// <param name="spriteBatch">An instance of SpriteBatch</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Once caught, the label is hidden; the power up only remains to time out.
            if (!Active)
            {
                spriteBatch.DrawString(Screen.ScreenManager.SmallFont, text, Position, Color.Gold,
                    0, origin, Scale, SpriteEffects.None, 0);
            }
        }
    }
}
