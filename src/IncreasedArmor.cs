/*
 * A power-up that sets the IncreasedArmor flag on each player in its Players list when activated
 * and clears it when deactivated, with a Duration of ten seconds. Before pickup it is drawn as
 * gold text.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion


namespace MagneticWars
{
    class IncreasedArmor : PowerUp  
    {
        const string text = " 2x\narmor";  
        readonly Vector2 origin;
        public IncreasedArmor(Vector2 position, Vector2 velocity, GameplayScreen screen,
            TimeSpan spawnTime) : base(position, velocity, screen, spawnTime)
        {
            this.Duration = TimeSpan.FromSeconds(10);
            // Half the text's measured size, so the text is centred on Position. It is measured
            // once here rather than on every draw.
            origin = this.Screen.ScreenManager.SmallFont.MeasureString(text) / 2;  
        }

        public override void Activate()
        {
            base.Activate();
            for (int i = 0; i < this.Players.Count; i++)
            {
                // The flag is set on every player in the list, not only the one who collected it.
                this.Players[i].IncreasedArmor = true;  
            }
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            for (int i = 0; i < this.Players.Count; i++)
            {
                this.Players[i].IncreasedArmor = false;  
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Once active, the power-up draws nothing, so the text vanishes on pickup.
            if (!this.Active)
            {
                spriteBatch.DrawString(this.Screen.ScreenManager.SmallFont, IncreasedArmor.text,
                    this.Position, Color.Gold, 0f,
                    origin, this.Scale, SpriteEffects.None, 0f);  
            }
        }
    }
}
