/*
 * A charged field object drawn as three rings that spin in proportion to its charge and pulse in
 * opacity. It holds its charge aside until it is inside the game frame, then applies it with a
 * matching colour, and clears it again outside the frame, playing a cue at each change. It removes
 * itself once it has been on screen and then left.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class Magnet : GameObject
    {
        private Texture2D[] shieldTextures;
        private float[] shieldRotation;
        private Color[] shieldColor;
        private int[] colorASwitch;

        private Vector2 origin;

        private float myCharge;
        private bool onScreen;

        public override float Radius
        {
            get { return origin.X; /* assuming radial symmetry */ }
        }

        public TimeSpan SpawnTime { get; set; }

        public Magnet(Vector2 position, Vector2 velocity, GameplayScreen screen, TimeSpan spawnTime, float charge, Color color)
            : base(position, velocity, screen)
        {
            myCharge = charge;
            onScreen = false;
            SpawnTime = spawnTime;
            Color = Color.White;
            shieldRotation = new float[3];
            shieldColor = new Color[3];

            colorASwitch = new int[3];

            for (int i = 0; i < 3; i++)
            {
                shieldColor[i] = color;
                // Starting alphas are 255, 127 and 0, and the pulse steps are 3, 2 and 1 per frame
                // for rings 0 to 2.
                shieldColor[i].A = (byte)(255 * (2f - i) / 2);
                colorASwitch[i] = 3 - i;
            }
            LoadContent();
            // This must follow LoadContent, because the pivot is half the size of the smallest
            // ring texture.
            origin = new Vector2(shieldTextures[0].Width / 2, shieldTextures[0].Height / 2);
        }

        private void LoadContent()
        {
            shieldTextures = new Texture2D[3];
            shieldTextures[0] = Screen.Content.Load<Texture2D>("Sprites/magnet_small");
            shieldTextures[1] = Screen.Content.Load<Texture2D>("Sprites/magnet_medium");
            shieldTextures[2] = Screen.Content.Load<Texture2D>("Sprites/magnet_large");

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            for (int i = 0; i < 3; i++)
            {
                // Per-frame rotation is 0.1 x Charge for ring 0, two-thirds of that for ring 1 and
                // a third for ring 2; with zero charge the rings stand still.
                shieldRotation[i] += 0.1f * Charge / 3f * (3 - i);
                // The step reverses before it would take alpha above 255 or below 100. A negative
                // step is added as its byte wrap, for example 200 + (byte)-3 = 200 + 253, which
                // wraps to 197.
                if (shieldColor[i].A + colorASwitch[i] > 255 || shieldColor[i].A + colorASwitch[i] < 100)
                    colorASwitch[i] = -colorASwitch[i];
                shieldColor[i].A += (byte)colorASwitch[i];
            }
            
            // Activation runs only while Charge is zero, so it fires once on entering the frame.
            // The rings then take the new opaque colour, which restarts their pulse from 255.
            if (!OutOfGameFrame && Charge == 0)
            {
                Charge = myCharge;
                if (Charge > 0)
                    Color = new Color(255, 150, 50, 255);
                else if (Charge < 0)
                    Color = new Color(50, 200, 255, 255);
                for (int i = 0; i < 3; i++)
                    shieldColor[i] = Color;

                Screen.AudioManager.PlayCue("magnet_activate");
            }

            if (OutOfGameFrame && Charge != 0)
            {
                Charge = 0;
                Color = Color.White;
                for (int i = 0; i < 3; i++)
                    shieldColor[i] = Color;

                Screen.AudioManager.PlayCue("magnet_deactivate");
            }


            if (!OutOfScreen && !onScreen)
                onScreen = true;

            if (OutOfScreen && onScreen)
                Screen.RemoveMagnet(this);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < 3; i++)
            {
                spriteBatch.Draw(shieldTextures[i], Position, null, shieldColor[i], shieldRotation[i],
                    origin, 1, SpriteEffects.None, 0.5f);
            }
        }
    } 
}
