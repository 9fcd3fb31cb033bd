/*
 * A power-up that, while active, turns the shots of players not already using missiles into slower
 * but stronger missiles. Activate records which players it changed. Deactivate undoes exactly
 * those changes, so a player who already held missiles from another source is left alone. The text
 * label is drawn only until the power-up is activated.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace MagneticWars
{
    class HomingMissiles : PowerUp
    {
        /// <summary>
        /// Players this instance changed. Only they are restored in Deactivate.
        /// </summary>
        private List<Player> playersGivenMissiles;
        private readonly Vector2 origin;
        const string text = " homing \nmissiles";

        public HomingMissiles(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime) :
            base(position, velocity, screen, spawnTime)
        {
            playersGivenMissiles = new List<Player>();
            Duration = TimeSpan.FromSeconds(10);
            // Half the label size, so the text is drawn centred on Position.
            origin = Screen.ScreenManager.SmallFont.MeasureString(text)/2;
        }

        public override void Activate()
        {
            base.Activate();
            for (int z = 0; z < Players.Count; z ++)
            {
                var player = Players[z];
                // Skipping players who already use missiles stops the changes from stacking twice
                // on the same player.
                if (!player.UsingMissiles)
                {
                    playersGivenMissiles.Add(player);
                    // Projectile speed drops to 70%, while damage and the firing cooldown both
                    // double. For example, speed 500 becomes 350, and Deactivate divides it back
                    // to 500.
                    player.ProjectileSpeed *= 0.7f;
                    player.Damage *= 2;
                    player.CoolDown = TimeSpan.FromSeconds(2*player.CoolDown.TotalSeconds);
                    player.UsingMissiles = true;
                }
            }
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            for (int z = 0; z < playersGivenMissiles.Count; z++)
            {
                var player = playersGivenMissiles[z];
                player.ProjectileSpeed /= 0.7f;
                player.Damage /= 2;
                player.CoolDown = TimeSpan.FromSeconds(player.CoolDown.TotalSeconds/2);
                player.UsingMissiles = false;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Once active, the power-up has no visible label.
            if (!Active)
            {
                spriteBatch.DrawString(Screen.ScreenManager.SmallFont, text, Position, Color.Gold, 0, origin, Scale, SpriteEffects.None, 0f);
            }
        }
    }
}
