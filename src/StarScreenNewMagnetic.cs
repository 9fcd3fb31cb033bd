using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    // The star background of the menus. The players' triggers charge the
    // centre of the screen as they charge a ship in the game: LT (positive)
    // pulls the stars in, RT (negative) pushes them away.
    class StarScreenNewMagnetic : StarScreenNew
    {
        static readonly Vector2 centre = new Vector2(640, 360);

        #region Update

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                        bool coveredByOtherScreen)
        {
            // The charge of every pad, as Player.SetPolarity reads it.
            float charge = 0;
            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                GamePadTriggers triggers = GamePad.GetState((PlayerIndex)i).Triggers;
                // A trigger counts only when held alone. Both triggers or neither count for
                // nothing, and pads of opposite sign cancel.
                if (triggers.Right != 0 && triggers.Left == 0)
                    charge -= 1;
                else if (triggers.Left != 0 && triggers.Right == 0)
                    charge += 1;
            }

            // The same force as between a charged player and an enemy.
            if (charge != 0)
            {
                const int multiplier = 100000;
                foreach (GameObject star in stars)
                {
                    Vector2 distance = star.Position - centre;
                    // Strength falls with distance as 1/d, and the +1 keeps a star at the centre
                    // from dividing by zero. At 100 px with charge 1 the force is about 1000.
                    star.AddForce(-multiplier * charge * distance / (distance.LengthSquared() + 1));
                }
            }

            // Forces are added before base.Update moves the stars.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        // Stars thrown off any edge come back on the right.
        protected override bool StarReset(GameObject star)
        {
            return star.OutOfScreen;
        }

        #endregion
    }
}
