using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MagneticWars.Tests
{
    // Runs the real Game1 (under Xvfb) one frame at a time, for the tests that
    // need a GraphicsDevice. One game serves every test of the run.
    static class TestGame
    {
        static Game1 game;

        public static Game1 Game
        {
            get
            {
                if (game == null)
                {
                    // This is set before Game1 is built so saves go to a temp folder; the process
                    // id keeps concurrent runs apart.
                    Microsoft.Xna.Framework.Storage.StorageDevice.SaveFolder =
                        System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MagneticWarsTests" + System.Environment.ProcessId);
                    game = new Game1();
                    // One frame runs initialisation and loading before any test uses the game.
                    game.RunOneFrame();
                }
                return game;
            }
        }

        public static ScreenManager ScreenManager
        {
            get { return Game.Components.OfType<ScreenManager>().First(); }
        }

        public static Screen TopScreen
        {
            get { return ScreenManager.GetScreens().Last(); }
        }

        // Removes every screen and shows the given one, as the program would after AddScreen.
        public static T Show<T>(T screen) where T : Screen
        {
            foreach (Screen old in ScreenManager.GetScreens())
                ScreenManager.RemoveScreen(old);
            // The screen is added with no controlling player.
            ScreenManager.AddScreen(screen, null);
            return screen;
        }

        // A level of the given number and difficulty, played by the given number of players.
        public static GameplayScreen Play(int levelNumber, Difficulty difficulty, int players)
        {
            LogicalPlayer[] logicalPlayers = new LogicalPlayer[players];
            for (int i = 0; i < players; i++)
                logicalPlayers[i] = new LogicalPlayer("P" + i, (PlayerIndex)i) { Color = Player.GetColor(i) };
            return Show(new GameplayScreen(logicalPlayers, levelNumber, difficulty));
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Game.RunOneFrame();
        }

        // A new press of the button on the player's pad, handed to the topmost screen.
        public static void Press(Buttons button, PlayerIndex player = PlayerIndex.One)
        {
            // A fresh state each time, so no button carries over from an earlier press.
            InputState input = new InputState();
            input.CurrentGamePadStates[(int)player] = new GamePadState(new GamePadThumbSticks(),
                new GamePadTriggers(), new GamePadButtons(button), new GamePadDPad());
            TopScreen.HandleInput(input, new GameTime());
            // One frame lets screens added or removed by the input take effect before the next
            // assert.
            Step();
        }
    }
}
