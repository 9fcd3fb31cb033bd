using Microsoft.Xna.Framework;
namespace MagneticWars
{
	// A projectile fired by a player: uncharged, in the player's colour, with the
	// player's (power up) damage; hits score for the player.
	class PlayerProjectile : Projectile
	{
		public Player Player { get; private set; }

		public PlayerProjectile(Vector2 position, Vector2 velocity, Player player)
			: base(position, velocity, player.Screen, 0)
		{
			Player = player;
			Color = player.Color;
			Damage = player.Damage;
		}

		protected override void RemoveProjectile()
		{
			Screen.RemoveProjectile(this);
		}
	}
}
