/*
 * An enemy projectile that adds only a settable LeftBoss flag; its constructor forwards every
 * argument unchanged to EnemyProjectile.
 */
using Microsoft.Xna.Framework;

namespace MagneticWars
{
    class CircleBossProjectile : EnemyProjectile
    {
        public bool LeftBoss { get; set; }

        public CircleBossProjectile(Vector2 position, Vector2 velocity, Enemy enemy, float charge)
            : base(position, velocity, enemy, charge)
        {
        }
    }
}
