/*
 * Base moving sprite: holds position, velocity, rotation, scale, colour and charge, and on each
 * Update turns queued forces into velocity and velocity into position. Forces passed to AddForce
 * wait in a list until the next Update, are applied once divided by Mass, and are then dropped.
 * Setting Texture derives the collision radius and the rotation origin, so Scale must already hold
 * its final value when the texture is assigned. Draw renders the texture centred on Position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    // Represents an object that can move around the screen, i.e. every object
    // except the background image.
    class GameObject
    {
        #region Fields
        private List<Vector2> forces;
        private Vector2 position;
        private Vector2 velocity;
        private float radius;
        private Vector2 textureOrigin;
        private Color color;
        private Texture2D texture;
        #endregion

        #region Properties
        // Properties of object.
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }
        public virtual float Radius
        {
            get { return radius; }
        }
        protected Vector2 TextureOrigin
        {
            get { return textureOrigin; }
        }        
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        public byte ColorAlpha
        {
            get { return color.A; }
            // color is a struct field, so writing color.A changes the stored colour in place;
            // going through the Color property would only change a copy.
            set { color.A = value; }
        }

        // Properties of gameplay.
        public GameplayScreen Screen
        {
            get;
            protected set;
        }
        public float Charge
        {
            get;
            set;
        }
        public float Mass
        {
            get;
            protected set;
        }

        // Properties of sprite.
        public float Angle
        {
            get;
            set;
        }
        public float AngularVelocity
        {
            get;
            set;
        }
        public float Scale
        {
            get;
            set;
        }
        public Texture2D Texture
        {
            get { return texture; }
            set
            {
                texture = value;
                // Radius is the larger integer half of the texture size times the current Scale: a
                // 64x32 texture at scale 1 gives 32. Changing Scale later does not update it.
                this.radius = Scale * Math.Max(
                                value.Width / 2, value.Height / 2);

                // Integer halves put the origin at the texture centre, so Position is the sprite's
                // centre; a 65-pixel width gives an origin X of 32.
                textureOrigin = new Vector2(
                    value.Width / 2, value.Height / 2);
            }
        }

        // Determine if object is still in the playfield.
        public virtual bool OutOfScreen
        {
            get
            {
                // An object counts as out only once its whole radius is past an edge of the target
                // resolution, not as soon as its centre crosses it.
                return position.X + radius < 0 ||
                    position.X - radius > MainGame.TargetResolutionWidth ||
                    position.Y + radius < 0 ||
                    position.Y - radius > MainGame.TargetResolutionHeight;
            }
        }
        public virtual bool OutOfGameFrame
        {
            get
            {
                // Same test against a fixed rectangle from 128 to 1152 horizontally and 72 to 648
                // vertically, independent of the resolution constants.
                return position.X + radius < 128 ||
                    position.X - radius > 1152 ||
                    position.Y + radius < 72 ||
                    position.Y - radius > 648;
            }
        }
        #endregion

        #region Initialization

        public GameObject(Vector2 position, Vector2 velocity, GameplayScreen screen)
        {
            this.Position = position;
            this.Velocity = velocity;
            this.Screen = screen;
            this.Scale = 1;
            this.Mass = 1;
            this.Color = Color.White;
            forces = new List<Vector2>();
        }
        #endregion

        #region Update and Draw

        public virtual void Update(GameTime gameTime)
        {
            // Velocity is updated from the forces before position, so a force affects this frame's
            // movement: force (10,0), Mass 2 and 0.5 s give velocity.X += 2.5, then position.X
            // moves by 0.5 times the new velocity.
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Angle += elapsed * AngularVelocity;

            // add any accumulated forces.

            if (forces.Count > 0)
            {
                for (int i = 0; i < forces.Count; i++)
                {
                    velocity.X += (elapsed * forces[i].X) / Mass;
                    velocity.Y += (elapsed * forces[i].Y) / Mass;
                }
                // Clearing makes each added force act for one frame only; a continuous force has
                // to be added again every frame.
                forces.Clear();
            }

            position.X += elapsed * velocity.X;
            position.Y += elapsed * velocity.Y;
        }

        public virtual void AddForce(params Vector2[] forcesToAdd)
        {
            foreach (Vector2 force in forcesToAdd)
                forces.Add(force);
        }

        public void SetMagneticColor(Color color)
        {
            // Positive charge gets an orange tint and negative a blue one; only an uncharged
            // object uses the colour passed in.
            if (Charge > 0)
                this.Color = new Color(255, 150, 50);
            else if (Charge < 0)
                this.Color = new Color(50, 200, 255);
            else this.Color = color;
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Objects without a texture are skipped silently rather than drawn.
            if (Texture != null)
                spriteBatch.Draw(Texture, 
                    this.Position, 
                    null, 
                    this.Color,
                    this.Angle, 
                    this.TextureOrigin, 
                    this.Scale, 
                    SpriteEffects.None, 
                    0.0f);
        }
        #endregion
    }
}
