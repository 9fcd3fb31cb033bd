namespace MagneticWars {
	/// <summary>
	/// The area the players can play in.
	/// </summary>
	static class LogicalPlayerState {
		/// <summary>
		/// Equals MainGame.TargetResolutionHeight, so the play area spans the full screen height.
		/// </summary>
		public const int PlayAreaHeight = 720;
	}
}
