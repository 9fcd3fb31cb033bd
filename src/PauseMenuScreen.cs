/*
 * Pause menu shown over gameplay. It builds the entries, wires each to a handler, and draws
 * control hints and the current level's tip over a darkened backdrop. Restart and quit go through
 * a confirmation MessageBoxScreen whose Accepted event does the work. Change Level and Options
 * push a new screen and hide this one instead of exiting it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars {
	/// <summary>
	/// The pause menu onscreen during the game.
	/// </summary>
	class PauseMenuScreen : MenuScreen {
		private GameplayScreen screen;
		/// <summary>
		/// Non-null only while the unlock entry is in the menu; Update relies on this to remove it
		/// once.
		/// </summary>
		MenuEntry unlockFullGameMenuEntry;

		/// <summary>
		/// Initialises a new instance of the <see cref="PauseMenuScreen"/> class.
		/// </summary>
		/// <param name="screen">The game screen.</param>
		public PauseMenuScreen( GameplayScreen screen ) {
			this.screen = screen;

			// Create our menu entries.
			MenuEntry resumeGameMenuEntry = new MenuEntry( "Resume Game" );
			MenuEntry loadLevelMenuEntry = new MenuEntry( "Restart Level" );
			MenuEntry changeLevelMenuEntry = new MenuEntry( "Change Level" );
			MenuEntry optionsMenuEntry = new MenuEntry( "Options" );
			MenuEntry quitGameMenuEntry = new MenuEntry( "Quit Game" );

			// Hook up menu event handlers.
			resumeGameMenuEntry.Selected += OnCancel;
			loadLevelMenuEntry.Selected += RestartLevelMenuEntrySelected;
			changeLevelMenuEntry.Selected += ChangeLevelMenuEntrySelected;
			optionsMenuEntry.Selected += OptionsMenuEntrySelected;
			quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

			// Add entries to the menu.
			MenuEntries.Add( resumeGameMenuEntry );
			MenuEntries.Add( loadLevelMenuEntry );
			MenuEntries.Add( changeLevelMenuEntry );
			// The unlock entry sits between Change Level and Options, and exists only if trial
			// mode holds when the menu is built.
			if ( Guide.IsTrialMode ) {
				unlockFullGameMenuEntry = new MenuEntry( "Unlock Full Game" );
				unlockFullGameMenuEntry.Selected += UnlockFullGameMenuEntrySelected;
				MenuEntries.Add( unlockFullGameMenuEntry );
			}
			MenuEntries.Add( optionsMenuEntry );
			MenuEntries.Add( quitGameMenuEntry );

			// Centre the menu.
			CentreMenu();
		}

		public override void Update( GameTime gameTime,
				bool otherScreenHasFocus, bool coveredByOtherScreen ) {
			base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );

			// Disable the unlock full game option for full versions of the game.
			if ( unlockFullGameMenuEntry != null && !Guide.IsTrialMode ) {
				MenuEntries.Remove( unlockFullGameMenuEntry );
				unlockFullGameMenuEntry = null;
				CentreMenu();
			}
		}

		private void QuitGameMenuEntrySelected( object sender, PlayerIndexEventArgs e ) {
			MessageBoxScreen confirmQuitMessageBox =
				new MessageBoxScreen( "Are you sure you want\n to quit this game?" );

			confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

			ScreenManager.AddScreen( confirmQuitMessageBox, e.PlayerIndex );
		}

		private void ConfirmQuitMessageBoxAccepted( object sender, PlayerIndexEventArgs e ) {
			// Return to the main menu screen.
			if ( SaveManager.GameProgress.CompletedAllLevelsOnImpossible( 1 ) ) {
				LoadingScreen.Load( ScreenManager, false, null, new MatrixScreen(),
					new LogoScreen( false, false ) );
			} else {
				LoadingScreen.Load( ScreenManager, false, null, new StarScreenNewMagnetic(),
					new LogoScreen( false, true ) );
			}
		}

		private void RestartLevelMenuEntrySelected( object sender, PlayerIndexEventArgs e ) {
			MessageBoxScreen confirmReloadMessageBox =
				new MessageBoxScreen( "Are you sure you want\nto restart the level?" );

			confirmReloadMessageBox.Accepted += ConfirmRestartMessageBoxAccepted;

			ScreenManager.AddScreen( confirmReloadMessageBox, e.PlayerIndex );
		}

		private void ConfirmRestartMessageBoxAccepted( object sender, PlayerIndexEventArgs e ) {
			// Reloading content on the same GameplayScreen restarts the level, and the pause menu
			// then exits to reveal it.
			screen.LoadContent();

			ExitScreen();
		}

		private void ChangeLevelMenuEntrySelected( object sender, PlayerIndexEventArgs e ) {
			ScreenManager.AddScreen(
				new ChangeLevelMenuScreen( screen ), e.PlayerIndex );
			// Hidden rather than exited, so this menu stays in the screen stack beneath the new
			// screen.
			ScreenState = ScreenState.Hidden;
		}

		private void UnlockFullGameMenuEntrySelected( object sender, PlayerIndexEventArgs e ) {
			try {
				// The IsVisible check and the caught GuideAlreadyVisibleException together cover
				// the Guide already being up, including when it opens between the check and the
				// call.
				if ( !Guide.IsVisible ) {
					PlayerIndex playerIndex = e.PlayerIndex;

					// Profiles that cannot buy are shown a message box instead of the marketplace.
					if ( playerIndex.CanBuyGame() ) {
						Guide.ShowMarketplace( playerIndex );
					} else {
						Guide.BeginShowMessageBox( playerIndex,
							Strings.purchaseNotAllowedTitle, Strings.purchaseNotAllowedMessage,
							new string[] { "Ok." }, 0, MessageBoxIcon.None, null, null );
					}
				}
			} catch ( GuideAlreadyVisibleException ) { }
		}

		private void OptionsMenuEntrySelected( object sender, PlayerIndexEventArgs e ) {
			ScreenManager.AddScreen( new OptionsMenuScreen( null, false, true ), e.PlayerIndex );
			ScreenState = ScreenState.Hidden;
		}

		public override void Draw( GameTime gameTime ) {
			// Darkens the gameplay behind the menu before the hints are drawn.
			ScreenManager.FadeBackBufferToBlack( 100 );

			SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
			SpriteFont spriteFont = ScreenManager.SmallFont;

			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

			string shootingText = "Controls: Triggers - Move/Shoot,   /   - Magnetism";
			Vector2 shootingOrigin = spriteFont.MeasureString( shootingText ) / 2.0f;

			spriteBatch.DrawString( spriteFont, shootingText, new Vector2( 640, 620 ),
				Color.White, 0, shootingOrigin, 1.0f, SpriteEffects.None, 0.0f );

			// The spaces around '/' in the controls line leave gaps, and LT and RT are drawn into
			// them at fixed coordinates in orange and blue. Editing that text means moving these
			// positions.
			spriteBatch.DrawString( spriteFont, "LT",
				new Vector2( 752, 606 ), new Color( 255, 150, 50 ) );
			spriteBatch.DrawString( spriteFont, "RT",
				new Vector2( 794, 606 ), new Color( 50, 200, 255 ) );

			string tipText = "Level Tip: " + screen.Level.GetLevelTip();
			Vector2 tipOrigin = spriteFont.MeasureString( tipText ) / 2.0f;

			spriteBatch.DrawString( spriteFont, tipText, new Vector2( 640, 100 ),
				Color.White, 0, tipOrigin, 1.0f, SpriteEffects.None, 0.0f );

			spriteBatch.End();

			// Base drawing comes last, so the menu entries sit on top of the hints.
			base.Draw( gameTime );
		}
	}
}
