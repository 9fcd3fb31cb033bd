using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars {
	/// <summary>
	/// Information about the player.
	/// </summary>
	class LogicalPlayer {
		public string Name { get; set; }
		public PlayerIndex PlayerIndex { get; private set; }
		public Texture2D GamerPicture { get; set; }
		public bool IsGuest { get; set; }
		public int Score { get; set; }
		public int Multiplier { get; set; }
		public float Health { get; set; }
		public Color Color { get; set; }
		public int ProjectilesLaunched { get; set; }
		public int EnemiesHit { get; set; }
		public int EnemiesKilled { get; set; }
		public float DamageTaken { get; set; }

		/// <summary>
		/// Initialises a new instance of the <see cref="LogicalPlayer"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="playerIndex">Index of the player.</param>
		public LogicalPlayer( string name, PlayerIndex playerIndex ) {
			Name = name;
			// PlayerIndex can be set only here and stays fixed afterwards.
			PlayerIndex = playerIndex;
			IsGuest = true;
		}
	}
}
