/*
 * Provides a star field where stars and nebulae move straight down at random speeds. New objects
 * are placed anywhere inside the target resolution. StarReset reports a star that has passed the
 * bottom edge, and ResetStar puts it just above the top edge with a new x and speed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class StarScreenRetroNew : StarScreenNew
    {
        public StarScreenRetroNew(Color color, double spread, int numberOfNebulosas, Color skyColor)
            : base(color, spread, numberOfNebulosas, skyColor)
        { }

        protected override GameObject CreateStar()
        {
            // random.Next(max) returns 0 to max - 1, so every start point lies inside the target
            // area.
            Vector2 randomPosition = new Vector2(random.Next(MainGame.TargetResolutionWidth), random.Next(MainGame.TargetResolutionHeight));
            Vector2 randomVelocity = new Vector2(0, random.Next(StarMinimumSpeed, StarMaximumSpeed));

            return new GameObject(randomPosition, randomVelocity, null) {Texture = starTexture};
        }

        protected override GameObject CreateNebulosa()
        {
            Vector2 randomPosition = new Vector2(random.Next(MainGame.TargetResolutionWidth), random.Next(MainGame.TargetResolutionHeight));
            // Halving both bounds gives nebulae a slower speed range than stars.
            Vector2 randomVelocity = new Vector2(0, random.Next(StarMinimumSpeed / 2, StarMaximumSpeed / 2));

            return new GameObject(randomPosition, randomVelocity, null)
                               {Texture = nebulosaTexture, Color = RandomColor(color), ColorAlpha = 70, AngularVelocity= (0.2f * random.NextFloat())};
        }

        protected override void ResetStar(GameObject star)
        {
            // Setting y to -Radius places the star just above the top edge, so it enters the view
            // from outside.
            star.Position = new Vector2(random.Next(MainGame.TargetResolutionWidth), -star.Radius);
            var speedModifier = 1;
            if (star.Radius > 1.0f)
            {
                speedModifier = 2;
            }
            // Integer division halves the range for stars with a radius above 1. For example,
            // speeds 10 to 30 would become 5 to 15.
            star.Velocity = new Vector2(0, random.Next(StarMinimumSpeed/speedModifier, StarMaximumSpeed/speedModifier));
        }

        protected override bool StarReset(GameObject star)
        {
            // True only once Y - Radius is below the bottom edge, so a star is reset only after it
            // has moved past the bottom.
            return star.Position.Y - star.Radius > MainGame.TargetResolutionHeight;
        }
    }
}
