/*
 * Keeps objects inside a 1024 by 576 play area spanning x 128 to 1152 and y 72 to 648, and draws
 * that area's four one-pixel borders. GetAcceleration supplies a damped spring push for anything
 * whose edge crosses a wall, and GetVelocity supplies a reflected velocity. Update sets each
 * border's opacity from how close the nearest player is to it, and Draw renders the borders with
 * those opacities.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    class GameFrame
    {
        private const int frameWidth = 1;
        private const float accelerationConst = 100f;
        private GameplayScreen screen;
        private Texture2D texture;
        private Color[] colors;
        private Rectangle[] drawboxes;

        public GameFrame(GameplayScreen screen, Color color)
        {
            this.screen = screen;
            // There is one color per wall, in the order left, top, right, bottom. This order
            // matches both drawboxes and the distance indices in Update, and alpha stays 0 until
            // the first Update.
            colors = new Color[4];
            for (int i = 0; i < 4; i++)
            {
                colors[i] = new Color(color, 0);
            }
            drawboxes = new Rectangle[8];
            // Each border sits one pixel outside the play area, so it never overlaps the field.
            drawboxes[0] = new Rectangle(127, 72, 1, 576);
            drawboxes[1] = new Rectangle(128, 71, 1024, 1);
            drawboxes[2] = new Rectangle(1152, 72, 1, 576);
            drawboxes[3] = new Rectangle(128, 648, 1024, 1);
            texture = screen.Content.Load<Texture2D>("Sprites/pixel");
        }

        public Vector2 GetAcceleration(GameObject gameObject)
        {
            Vector2 result = Vector2.Zero;
            // Penetration past a wall becomes a spring force of 100 per unit plus damping of 10
            // times the velocity on that axis. For example, X = 120 with radius 10 gives
            // penetration 18, so the push is 1800 minus 10 * Velocity.X. Left and right are
            // exclusive on each axis.
            if (gameObject.Position.X - gameObject.Radius < 128)
            {
                result.X -= 10 * gameObject.Velocity.X;
                result.X += (128 - (gameObject.Position.X - gameObject.Radius))
                    * accelerationConst;
            }
            else if (gameObject.Position.X + gameObject.Radius > 1152)
            {
                result.X -= 10 * gameObject.Velocity.X;
                result.X += (1152 - (gameObject.Position.X + gameObject.Radius))
                    * accelerationConst;
            }
            if (gameObject.Position.Y - gameObject.Radius < 72)
            {
                result.Y -= 10 * gameObject.Velocity.Y;
                result.Y += (72 - (gameObject.Position.Y - gameObject.Radius))
                    * accelerationConst;
            }
            else if (gameObject.Position.Y + gameObject.Radius > 648)
            {
                result.Y -= 10 * gameObject.Velocity.Y;
                result.Y += (648 - (gameObject.Position.Y + gameObject.Radius))
                    * accelerationConst;
            }
            return result;
        }

        public Vector2 GetVelocity(GameObject gameObject)
        {
            Vector2 result = gameObject.Velocity;
            // A component is flipped on every call while the object's edge stays outside that
            // axis's bounds.
            if (gameObject.Position.X - gameObject.Radius < 128 ||
                gameObject.Position.X + gameObject.Radius > 1152)
            {
                result.X = -result.X;
            }
            if (gameObject.Position.Y - gameObject.Radius < 72 ||
                gameObject.Position.Y + gameObject.Radius > 648)
            {
                result.Y = -result.Y;
            }

            return result;
        }

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < 4; i++)
            {
                colors[i].A = 0;
            }
            // Distances start at 1000, which is beyond the 200-unit fade range, so with no players
            // every wall stays at the base alpha of 50.
            float[] minDistances = new float[]{1000, 1000, 1000, 1000};
            foreach (Player player in screen.Players)
            {
                float[] distances = new float[4];
                distances[0] = player.Position.X - player.Radius - 128;
                distances[1] = player.Position.Y - player.Radius - 72;
                distances[2] = 1152 - (player.Position.X + player.Radius);
                distances[3] = 648 - (player.Position.Y + player.Radius);
                for (int i = 0; i < 4; i++)
                {
                    if (distances[i] < minDistances[i])
                    {
                        minDistances[i] = distances[i];
                    }
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (minDistances[i] < 0)
                {
                    colors[i].A = 200;
                }
                else if (minDistances[i] < 200)
                {
                    // Inside 200 units, alpha rises linearly from 50 to 200: a distance of 100
                    // gives 150 * 100 / 200 + 50 = 125. A player past the wall sets the full 200.
                    colors[i].A = (byte)(150 * (200 - minDistances[i]) / 200
                        + 50);
                }
                else
                {
                    colors[i].A = 50;
                }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < 4; i++)
            {
                spriteBatch.Draw(texture, drawboxes[i], colors[i]);
            }
        }
    }
}
