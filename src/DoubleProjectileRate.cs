/*
 * Power-up that halves every player's shot cooldown for ten seconds once activated and doubles it
 * back when it expires. Until it is activated it is drawn as gold text centred on its position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars {
    class DoubleProjectileRate : PowerUp {
        private const string text = " 2x \nrate";
        private readonly Vector2 origin;
        public DoubleProjectileRate(Vector2 position,Vector2 velocity,GameplayScreen screen,TimeSpan spawnTime)
 : base(position,velocity,screen,spawnTime)
{

{
Duration = TimeSpan.FromSeconds(10);
origin = Screen.ScreenManager.SmallFont.MeasureString(text) / 2;
}
}
public override void Activate()
{

{
base.Activate();
for (int i=0;i<Players.Count;i++)
{
// A 150 ms cooldown becomes 75 ms here, and Deactivate multiplies by two to restore it.
Players[i].CoolDown = TimeSpan.FromSeconds(Players[i].CoolDown.TotalSeconds/2);
}
}
}
   protected override void Deactivate() {
   base.Deactivate();
   for (int i=0;i<Players.Count;i++)
{
Players[i].CoolDown = TimeSpan.FromSeconds(Players[i].CoolDown.TotalSeconds*2);
}
}
public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
{
if (!Active) spriteBatch.DrawString(Screen.ScreenManager.SmallFont, text, Position, Color.Gold, 0, 
origin, Scale, SpriteEffects.None, 0);
}
}
}
