namespace MagneticWars
{
	// The screen size and the tile size the level definitions lay enemies out on.
	static class MainGame
	{
		public const int TargetResolutionWidth = 1280;
		public const int TargetResolutionHeight = 720;
		/// <summary>
		/// 1280 / 80 = 16 tiles across and 720 / 80 = 9 tiles down.
		/// </summary>
		public const int TileWidth = 80;
		public const int TileHeight = 80;
	}
}
