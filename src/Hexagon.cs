namespace MagneticWars
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// A class that represents a orbitin hexagon.
    /// </summary>
    public class Hexagon
    {
        /// <summary>
        /// Nothing here keeps Angle within one turn or advances it by AngularVelocity.
        /// </summary>
        public float Angle { get; set; }
        public float AngularVelocity { get; set; }
        public float Scale { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Hexagon"/> class.
        /// </summary>
        /// <param name="angle">The orbiting angle.</param>
        /// <param name="angularVelocity">The orbiting angular velocity.</param>
        /// <param name="scale">The scale of the hexagon.</param>
        /// <param name="color">The color of the hexagon.</param>
        public Hexagon(float angle, float angularVelocity, float scale, Color color)
        {
            // Values are stored as given with no range checks, so a zero or negative scale is
            // accepted unchanged.
            Angle = angle;
            AngularVelocity = angularVelocity;
            Scale = scale;
            Color = color;
        }
    }
}
