/*
 * Collects small extension helpers: a purchase-privilege check for a pad's signed-in profile,
 * vector and color math, and Random extensions for floats in a range and for random colors.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    public static class ExtensionMethods
    {
        public static bool CanBuyGame(this PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            // Casting to object forces a reference null check; a pad with no signed-in profile
            // cannot buy.
            if ((object)gamer == null)
                return false;

            return gamer.Privileges.AllowPurchaseContent;
        }

        public static Vector2 Rotate(this Vector2 vtr, float angle)
        {
            // This is the standard 2D rotation by angle in radians; for example, (1, 0) rotated by
            // pi/2 becomes (0, 1).
            return new Vector2(vtr.X * (float)Math.Cos(angle) - vtr.Y * (float)Math.Sin(angle),
                vtr.X * (float)Math.Sin(angle) + vtr.Y * (float)Math.Cos(angle));
        }

        public static Vector3 Normalized(this Vector3 vtr)
        {
            // Returning the zero vector as is avoids dividing by a zero length.
            if (vtr == Vector3.Zero)
                return vtr;
            return vtr / vtr.Length();
        }

        public static Color Invert(this Color clr)
        {
            // Each RGB channel is complemented, and the result comes out fully opaque whatever the
            // input's alpha was.
            return new Color((byte)(255 - clr.R), (byte)(255 - clr.G), (byte)(255 - clr.B));
        }

        public static Color NextColor(this Random rnd)
        {
            Vector3 clrVector;

            Vector3 notThis = new Color(255, 150, 50).ToVector3().Normalized();
            Vector3 notOther = new Color(50, 200, 255).ToVector3().Normalized();

            do
            {
                // generate really nice new colors
                clrVector = new Vector3(rnd.NextFloat(), rnd.NextFloat(), rnd.NextFloat());
            }
            // Uses rejection sampling: it redraws until the color is bright enough (length at
            // least 0.3) and its direction has a cosine of at most 0.9 with each of the two
            // reserved hues.
            while (clrVector.Length() < 0.3 ||
                Vector3.Dot(clrVector.Normalized(), notThis) > 0.9 || 
                Vector3.Dot(clrVector.Normalized(), notOther) > 0.9);

            return new Color(clrVector);
        }

        public static float NextFloat(this Random rnd)
        {
            return (float)rnd.NextDouble();
        }

        public static float NextFloat(this Random rnd, float maxValue)
        {
            return maxValue * (float)rnd.NextDouble();
        }

        public static float NextFloat(this Random rnd, float minValue, float maxValue)
        {
            return minValue + (maxValue - minValue) * (float)rnd.NextDouble();
        }

        public static float NextFloat(this Random rnd, float minValue, float maxValue, bool randomSign)
        {
            // When randomSign is set, the value is negated half the time, so the result lies in
            // [minValue, maxValue) or in its mirror (-maxValue, -minValue].
            if (randomSign && rnd.Next(2) > 0)
            {
                return -rnd.NextFloat(minValue, maxValue);
            }

            return rnd.NextFloat(minValue, maxValue);
        }
    }
}
