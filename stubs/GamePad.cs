// Stands in for the Xbox 360 controller (Microsoft.Xna.Framework.Input.GamePad), as no pad can be
// plugged in here. A real pad that is connected is used as it is; otherwise the keyboard plays
// the pads of players One and Two (Three and Four stay disconnected). Vibration goes to a real
// pad only.
//
// Key map (no key is shared between the two players):
//
//   Pad                      Player One            Player Two
//   Left stick (move)        W A S D               I J K L
//   Right stick (aim, fire)  Arrow keys            NumPad 8 4 2 6
//   Left trigger             Q                     U
//   Right trigger            E                     O
//   A                        Space                 NumPad 0
//   B                        B                     NumPad . (Decimal)
//   X                        X                     NumPad 7
//   Y                        Y                     NumPad 9
//   Start                    Enter                 NumPad + (Add)
//   Back                     Escape                NumPad - (Subtract)
//   D-pad up/left/down/right T F G H               Home Delete End PageDown
//
// (Directions are listed up, left, down, right.)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    static class GamePad
    {
        // Per player: up, left, down, right.
        static readonly Keys[][] leftStickKeys =
        {
            new Keys[] { Keys.W, Keys.A, Keys.S, Keys.D },
            new Keys[] { Keys.I, Keys.J, Keys.K, Keys.L }
        };

        static readonly Keys[][] rightStickKeys =
        {
            new Keys[] { Keys.Up, Keys.Left, Keys.Down, Keys.Right },
            new Keys[] { Keys.NumPad8, Keys.NumPad4, Keys.NumPad2, Keys.NumPad6 }
        };

        // Per player: left trigger, right trigger.
        static readonly Keys[][] triggerKeys =
        {
            new Keys[] { Keys.Q, Keys.E },
            new Keys[] { Keys.U, Keys.O }
        };

        static readonly Buttons[] buttons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back,
            Buttons.DPadUp, Buttons.DPadLeft, Buttons.DPadDown, Buttons.DPadRight
        };

        // Per player, in the order of buttons above.
        static readonly Keys[][] buttonKeys =
        {
            new Keys[] { Keys.Space, Keys.B, Keys.X, Keys.Y, Keys.Enter, Keys.Escape,
                Keys.T, Keys.F, Keys.G, Keys.H },
            new Keys[] { Keys.NumPad0, Keys.Decimal, Keys.NumPad7, Keys.NumPad9, Keys.Add, Keys.Subtract,
                Keys.Home, Keys.Delete, Keys.End, Keys.PageDown }
        };

        /// <summary>
        /// The state of the player's real pad if one is connected, else the pad played on the keyboard.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState state = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            if (state.IsConnected || playerIndex > PlayerIndex.Two)
            {
                return state;
            }

            KeyboardState keyboard = Keyboard.GetState();
            int player = (int)playerIndex;

            Buttons pressed = 0;
            for (int i = 0; i < buttons.Length; i++)
            {
                if (keyboard.IsKeyDown(buttonKeys[player][i]))
                {
                    pressed |= buttons[i];
                }
            }

            float leftTrigger = 0;
            float rightTrigger = 0;
            if (keyboard.IsKeyDown(triggerKeys[player][0]))
            {
                leftTrigger = 1;
                pressed |= Buttons.LeftTrigger;
            }
            if (keyboard.IsKeyDown(triggerKeys[player][1]))
            {
                rightTrigger = 1;
                pressed |= Buttons.RightTrigger;
            }

            return new GamePadState(Stick(keyboard, leftStickKeys[player]), Stick(keyboard, rightStickKeys[player]),
                leftTrigger, rightTrigger, pressed);
        }

        /// <summary>
        /// Sets the vibration of a real pad; the keyboard does not shake.
        /// </summary>
        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            return Microsoft.Xna.Framework.Input.GamePad.SetVibration(playerIndex, leftMotor, rightMotor);
        }

        // A stick pushed by four keys (up, left, down, right), as far as a real stick goes (length 1).
        static Vector2 Stick(KeyboardState keyboard, Keys[] keys)
        {
            Vector2 stick = Vector2.Zero;
            if (keyboard.IsKeyDown(keys[0]))
                stick.Y += 1;
            if (keyboard.IsKeyDown(keys[1]))
                stick.X -= 1;
            if (keyboard.IsKeyDown(keys[2]))
                stick.Y -= 1;
            if (keyboard.IsKeyDown(keys[3]))
                stick.X += 1;

            if (stick != Vector2.Zero)
            {
                stick.Normalize();
            }
            return stick;
        }
    }
}
