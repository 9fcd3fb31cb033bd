/*
 * Checks menu navigation. After each press the test compares the screen stack, screen states,
 * selection and entry texts. Entries and Selected read private MenuScreen members by reflection.
 * Tests that change shared state (the audio volumes, the console writer or a Game.Exiting handler)
 * put it back before they end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MagneticWars.Tests
{
    // The menus played as a player would, one pad press at a time.
    public class MenuTests
    {
        const BindingFlags NonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        static List<string> Entries(MenuScreen menu)
        {
            // Read from MenuScreen's private MenuEntries property; the texts come in display
            // order.
            var entries = (IList<MenuEntry>)typeof(MenuScreen).GetProperty("MenuEntries", NonPublic).GetValue(menu);
            return entries.Select(e => e.Text).ToList();
        }

        static int Selected(MenuScreen menu)
        {
            // The private selectedEntry, a zero-based index into the entries.
            return (int)typeof(MenuScreen).GetField("selectedEntry", NonPublic).GetValue(menu);
        }

        static Type[] ScreenTypes()
        {
            // Listed bottom to top, the last being the screen TopScreen returns.
            return TestGame.ScreenManager.GetScreens().Select(s => s.GetType()).ToArray();
        }

        [Fact]
        public void StartOpensTheMainMenuOverTheStarsAndXGoesBackToTheTitle()
        {
            TestGame.Show(new StartScreen());
            TestGame.Step(100); // "Press Start" shows after 1.5 s
            TestGame.Press(Buttons.Start);
            // Five frames let the menu screens come in after Start.
            TestGame.Step(5);

            // Exactly these three screens, bottom to top, with the main menu on top.
            Assert.Equal(new[] { typeof(StarScreenNewMagnetic), typeof(LogoScreen), typeof(MainMenuScreen) }, ScreenTypes());
            Assert.Equal(new[] { "New Game", "Options", "Unlock Full Game", "Exit" }, Entries((MenuScreen)TestGame.TopScreen));
            Assert.Equal(GameState.Inactive, TestGame.ScreenManager.GameState);

            // X from the main menu replaces the whole stack with a lone StartScreen.
            TestGame.Press(Buttons.X);
            TestGame.Step(3);
            Assert.Equal(new[] { typeof(StartScreen) }, ScreenTypes());
        }

        [Fact]
        public void MenuSelectionWrapsAroundBothWays()
        {
            // The main menu has four entries, so up from entry 0 wraps to 3 and down from 3 wraps
            // to 0; the left stick counts as down as well.
            MainMenuScreen menu = TestGame.Show(new MainMenuScreen(true));

            TestGame.Press(Buttons.DPadUp);
            Assert.Equal(3, Selected(menu));
            TestGame.Press(Buttons.LeftThumbstickDown);
            Assert.Equal(0, Selected(menu));
        }

        [Fact]
        public void OptionsOpenEachPageAndCancelComesBack()
        {
            MainMenuScreen main = TestGame.Show(new MainMenuScreen(true));
            // One press down moves to Options, entry 1.
            TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.A);
            var options = Assert.IsType<OptionsMenuScreen>(TestGame.TopScreen);
            Assert.Equal(ScreenState.Hidden, main.ScreenState);
            Assert.Equal(new[] { "How To Play", "Controls", "Settings", "Credits", "Back" }, Entries(options));

            // The pages come in the order of their entries. A opens one and hides the options
            // menu, B returns and makes it Active, then down moves to the next entry; after the
            // four pages the selection is on Back.
            foreach (Type page in new[] { typeof(OptionsHowToPlayMenuScreen), typeof(OptionsControlsMenuScreen),
                                          typeof(OptionsVolumeMenuScreen), typeof(CreditsScreen) })
            {
                TestGame.Press(Buttons.A);
                Assert.IsType(page, TestGame.TopScreen);
                Assert.Equal(ScreenState.Hidden, options.ScreenState);
                TestGame.Press(Buttons.B);
                Assert.Same(options, TestGame.TopScreen);
                Assert.Equal(ScreenState.Active, options.ScreenState);
                TestGame.Press(Buttons.DPadDown);
            }

            TestGame.Press(Buttons.A); // Back
            Assert.Same(main, TestGame.TopScreen);
            Assert.Equal(ScreenState.Active, main.ScreenState);
        }

        [Fact]
        public void SettingsStepVolumesByTenWithinZeroToHundred()
        {
            AudioManager audio = TestGame.Game.Components.OfType<AudioManager>().First();
            // Music starts at the top, 1.
            audio.MusicVolume = 1;
            OptionsVolumeMenuScreen settings = TestGame.Show(new OptionsVolumeMenuScreen(null, false));

            // Right at 1 stays at 1.
            TestGame.Press(Buttons.DPadRight);
            Assert.Equal(1f, audio.MusicVolume);
            // Ten steps of 0.1 reach 0; the eleventh leaves it there.
            for (int i = 0; i < 11; i++)
                TestGame.Press(Buttons.DPadLeft);
            Assert.Equal(0f, audio.MusicVolume);
            // A steps up by 0.1, and the entry shows the volume as a whole number out of 100.
            TestGame.Press(Buttons.A);
            Assert.Equal(0.1f, audio.MusicVolume);
            Assert.Equal("Music Volume: 10", Entries(settings)[0]);

            // The second entry is the sound effects, expected to start at 1. One press left gives
            // 0.9, compared to three decimals because of float rounding.
            TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.DPadLeft);
            Assert.Equal(0.9f, audio.SoundEffectsVolume, 3);

            // Both volumes are set back to 1 for the tests that follow, since the AudioManager is
            // shared.
            audio.MusicVolume = 1;
            audio.SoundEffectsVolume = 1;
        }

        [Fact]
        public void CreditsRunFasterWhileAIsHeld()
        {
            CreditsScreen credits = TestGame.Show(new CreditsScreen(true));
            FieldInfo elapsed = typeof(CreditsScreen).GetField("elapsedTime", NonPublic);

            InputState input = new InputState();
            // A is held on pad index 1, not on player One's pad.
            input.CurrentGamePadStates[1] = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(),
                new GamePadButtons(Buttons.A), new GamePadDPad());
            // Ten calls with a default GameTime, whose elapsed time is zero, still move
            // elapsedTime by 350 ms, 35 ms per call, so the speed-up does not come from the
            // GameTime.
            for (int i = 0; i < 10; i++)
                credits.HandleInput(input, new GameTime());

            Assert.Equal(TimeSpan.FromMilliseconds(350), (TimeSpan)elapsed.GetValue(credits));
        }

        [Fact]
        public void ExitInTrialSellsTheGameAndAsksBeforeQuitting()
        {
            MainMenuScreen main = TestGame.Show(new MainMenuScreen(true));
            // Three presses down reach Exit, entry 3; in trial, A opens the SellScreen instead of
            // quitting.
            for (int i = 0; i < 3; i++)
                TestGame.Press(Buttons.DPadDown);
            TestGame.Press(Buttons.A);
            Assert.IsType<SellScreen>(TestGame.TopScreen);

            TestGame.Press(Buttons.B);
            Assert.Same(main, TestGame.TopScreen);
            Assert.Equal(ScreenState.Active, main.ScreenState);

            TestGame.Press(Buttons.B); // cancelling the main menu is Exit too
            SellScreen sell = Assert.IsType<SellScreen>(TestGame.TopScreen);

            // Console output is captured, with the real writer restored in finally, so X's
            // Marketplace message can be checked while the sell screen stays on top.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                TestGame.Press(Buttons.X);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("Marketplace", output.ToString());
            Assert.Same(sell, TestGame.TopScreen);

            // A asks for confirmation, and B cancels it.
            TestGame.Press(Buttons.A);
            Assert.IsType<MessageBoxScreen>(TestGame.TopScreen);
            TestGame.Press(Buttons.B);
            Assert.Same(sell, TestGame.TopScreen);

            bool exiting = false;
            // Setting Cancel keeps the shared game running once the test has seen the exit
            // request.
            EventHandler<ExitingEventArgs> quit = (sender, e) => { exiting = true; e.Cancel = true; };
            TestGame.Game.Exiting += quit;
            try
            {
                // The first A opens the message box again, and the second confirms it.
                TestGame.Press(Buttons.A);
                TestGame.Press(Buttons.A);
            }
            finally
            {
                TestGame.Game.Exiting -= quit;
            }
            Assert.True(exiting);
        }
    }
}
