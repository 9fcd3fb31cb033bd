/*
 * A gamepad-controlled ship that keeps its score, health and statistics in a LogicalPlayer and
 * moves by adding forces: stick thrust, the game frame's magnetic acceleration and quadratic air
 * drag. HandleInput reads the controller, sets Charge from the triggers, blends the ring colour
 * toward a polarity colour and fires projectiles on a cooldown. Update advances the local clocks,
 * drops a coloured PlayerTrace about every 20 ms, grows the score multiplier and applies field and
 * drag forces. DecreaseHealth and Crash apply damage, reset the multiplier pace and remove the
 * player through the screen at zero health. Freeze stops update, input and drawing alike.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MagneticWars
{
    // The player object
    class Player : GameObject
    {
        #region Member fields
        /// <summary>
        /// Ring spin per update per unit of charge: with Charge = 1 circleRotation drops by 0.1
        /// each frame, and with -1 it turns the other way.
        /// </summary>
        const float circleAngularVelocity = 0.1f;

        Texture2D playerTexture;
        Texture2D circleTexture;
        Texture2D thickCircleTexture;

        TimeSpan traceInterval = TimeSpan.FromMilliseconds(20);

        /// <summary>
        /// Advances only while not frozen, so shot cooldown and trace spacing pause during Freeze.
        /// </summary>
        TimeSpan elapsedTime;
        TimeSpan lastShot;
        float circleRotation;
        TimeSpan lastTraceTime;
        List<PlayerTrace> traces;

        /// <summary>
        /// Starts at 5 s and shrinks by 0.5 s after each multiplier step down to 1 s; any hit puts
        /// it back to 5 s.
        /// </summary>
        TimeSpan multiplierInterval = TimeSpan.FromSeconds(5);
        TimeSpan multiplierClock;
        TimeSpan lastMultiplierTime;

        /// <summary>
        /// Positive while crashed; Crashed and the ring blink in DrawPlayer read it, and Update
        /// counts it down.
        /// </summary>
        TimeSpan crashTimer;
        LogicalPlayer logicalPlayer;

        public TimeSpan hitTimer;

        Vector3 baseColor;
        public Vector3 circleColor;
        /// <summary>
        /// Kept in [-1, 1]: its sign picks negativeColor or positiveColor and its magnitude is the
        /// blend weight from baseColor.
        /// </summary>
        float colorInterpolationAmount;
        #endregion

        #region Properties
        public LogicalPlayer LogicalPlayer { get { return logicalPlayer; } }
        public int Score { get { return logicalPlayer.Score; } private set { logicalPlayer.Score = value; } }
        public int Multiplier { get { return logicalPlayer.Multiplier; } set { logicalPlayer.Multiplier = value; } }
        public float Health { get { return logicalPlayer.Health; } set { logicalPlayer.Health = value; } }
        public int EnemiesHit { get { return logicalPlayer.EnemiesHit; } set { logicalPlayer.EnemiesHit = value; } }
        public int EnemiesKilled { get { return logicalPlayer.EnemiesKilled; } set { logicalPlayer.EnemiesKilled = value; } }
        /// <summary>
        /// Integer division on the texture width, so a 65-pixel ring gives a radius of 32. The
        /// thick ring drawn with armour does not change it.
        /// </summary>
        public override float Radius { get { return circleTexture.Width / 2; } }
        public float Damage { get; set; }
        public TimeSpan CoolDown { get; set; }
        public float ProjectileSpeed { get; set; }
        public float Acceleration { get; set; }
        public float AirResistance { get; set; }
        public bool IncreasedArmor { get; set; }
        public bool UsingMissiles { get; set; }
        public bool Crashed { get { return crashTimer > TimeSpan.Zero; } }
        public bool GetsMultipliers { get; set; }
        public bool Freeze { get; set; }
        public Vector2 LastNonZeroVelocity { get; set; }

        public bool IsFiring { get; private set; }

        static Vector3 positiveColor = new Color(255, 150, 50).ToVector3();
        static Vector3 negativeColor = new Color(50, 200, 255).ToVector3();
        #endregion

        #region Inititialization
        /// <summary>
        /// With reset true the shared LogicalPlayer statistics are zeroed and health, multiplier
        /// and score restored; with reset false they carry over and the controller vibrates for 400
        /// ms instead.
        /// </summary>
        public Player(Vector2 position, Vector2 velocity, GameplayScreen screen, LogicalPlayer logicalPlayer, bool reset)
            : base(position, velocity, screen)
        {
            this.logicalPlayer = logicalPlayer;

            if (reset)
            {
                logicalPlayer.DamageTaken = 0;
                logicalPlayer.EnemiesHit = 0;
                logicalPlayer.EnemiesKilled = 0;
                logicalPlayer.ProjectilesLaunched = 0;

                Health = 10;
                Multiplier = 1;
                Score = 0;
            }
            else
            {
                screen.VibrationManager.SetVibration(logicalPlayer.PlayerIndex, 0.5f, 0.5f, TimeSpan.FromMilliseconds(400));
            }

            // A single logical player gets a 150 ms shot cooldown; any more players get 250 ms.
            if (screen.LogicalPlayers.Length == 1)
                CoolDown = TimeSpan.FromMilliseconds(150);
            else
                CoolDown = TimeSpan.FromMilliseconds(250);

            Damage = 1.0f;
            ProjectileSpeed = 650.0f;
            Acceleration = 2700.0f;
            AirResistance = 0.015f;
            Color = logicalPlayer.Color;
            // Captured once so UpdateCircleColor always blends outward from the player's own
            // colour.
            baseColor = Color.ToVector3();

            traces = new List<PlayerTrace>();
            GetsMultipliers = true;

            // Runs after the base constructor, which supplies Screen and its content manager.
            LoadContent();
        }

        private void LoadContent()
        {
            playerTexture = Screen.Content.Load<Texture2D>("Sprites/player");
            circleTexture = Screen.Content.Load<Texture2D>("Sprites/player_circle");
            thickCircleTexture = Screen.Content.Load<Texture2D>("Sprites/player_circle_thick");
        } 
        #endregion

        #region Update
        public override void Update(GameTime gameTime)
        {
            if (!Freeze)
            {
                base.Update(gameTime);
                elapsedTime += gameTime.ElapsedGameTime;

                // An uncharged ring follows the ship's heading; a charged ring spins at a rate set
                // by the charge sign.
                if (Charge == 0)
                    circleRotation = Angle;
                else
                    circleRotation -= Charge * circleAngularVelocity;

                if (Velocity != Vector2.Zero)
                    LastNonZeroVelocity = Velocity;

                // Heading comes from the last nonzero velocity so the ship keeps facing its old
                // direction when stopped; before any movement Atan2(0, 0) gives 0, facing right.
                Angle = (float)Math.Atan2(LastNonZeroVelocity.Y, LastNonZeroVelocity.X);

                // The check is strict: at 60 fps a trace is added at 33.3 ms, then not until
                // elapsed time passes 53.3 ms, so about every second frame.
                if (elapsedTime > lastTraceTime + traceInterval)
                {
                    lastTraceTime = elapsedTime;
                    traces.Add(new PlayerTrace(Position, this, new Color(this.circleColor)));
                }

                // Walking backwards keeps the loop valid if a trace takes itself out through
                // RemoveTrace while updating, because only already-visited indexes shift.
                for (int i = traces.Count - 1; i >= 0; i--)
                {
                    traces[i].Update(gameTime);
                }

                if (GetsMultipliers && Screen.ScreenManager.GameState == GameState.Playing)
                    UpdateMultiplier(gameTime);

                // Timers may end slightly below zero; only their sign is ever checked.
                if (crashTimer > TimeSpan.Zero)
                    crashTimer -= gameTime.ElapsedGameTime;

                if (hitTimer > TimeSpan.Zero)
                    hitTimer -= gameTime.ElapsedGameTime;

                // Add acceleration from the magnetic field and air resistance
                Vector2 gravity = Screen.GameFrame.GetAcceleration(this);
                // Drag is -k|v|v, so at speed 400 it has magnitude 0.015 × 400 × 400 = 2400;
                // against full thrust of 2700 this caps speed near 424 when the field is weak.
                Vector2 airResistance = -AirResistance * Velocity.Length() * Velocity;

                AddForce(gravity, airResistance);
            }
        }

        private void UpdateMultiplier(GameTime gameTime)
        {
            multiplierClock += gameTime.ElapsedGameTime;
            // Steps fall at 5, 9.5, 13.5, 17, 20, 22.5, 24.5, 26 and 27 s of play, then every
            // second. A hit resets only the interval, so the next step comes 5 s after the last
            // one.
            if (multiplierClock > lastMultiplierTime + multiplierInterval)
            {
                lastMultiplierTime = multiplierClock;
                multiplierInterval -= TimeSpan.FromMilliseconds(500.0);
                if (multiplierInterval < TimeSpan.FromSeconds(1))
                    multiplierInterval = TimeSpan.FromSeconds(1);
                Multiplier++;
            }
        }

        public void AddScore(int score)
        {
            // Points are scaled by the current multiplier: 10 points at multiplier 3 add 30.
            Score += Multiplier * score;
        }
        #endregion

        #region Input
        public void HandleInput(InputState input, GameTime gameTime)
        {
            GamePadState gamePadState = input.CurrentGamePadStates[(int)logicalPlayer.PlayerIndex];

            if (!Freeze)
            {
                // Check if there's no magnetic zone change.
                if (!Screen.RectangleGridNew.magzone)
                {
                    // Stick Y is flipped because up on the stick is positive but screen Y grows
                    // downward. While the flag below is set only thrust is skipped; polarity and
                    // firing still work.
                    Vector2 movement = gamePadState.ThumbSticks.Left * Acceleration * new Vector2(1, -1);
                    AddForce(movement);
                }
 
                // Polarity must be set before the colour update so the ring reacts to this frame's
                // triggers.
                SetPolarity(gamePadState, gameTime);
                UpdateCircleColor();
                LaunchProjectile(gamePadState, gameTime);
            }
        }

        private void SetPolarity(GamePadState gamePadState, GameTime gameTime)
        {
            // Any pressure on exactly one trigger sets the charge, right for -1 and left for +1;
            // both triggers or neither give 0.
            if (gamePadState.Triggers.Right != 0 && gamePadState.Triggers.Left == 0)
                Charge = -1;
            else if (gamePadState.Triggers.Left != 0 && gamePadState.Triggers.Right == 0)
                Charge = 1;
            else
                Charge = 0;
        }

        private void UpdateCircleColor()
        {
            if (Charge != 0)
                colorInterpolationAmount = MathHelper.Clamp(colorInterpolationAmount + Charge / 10, -1.0f, 1.0f);
            else
                colorInterpolationAmount *= 0.9f;

            if (colorInterpolationAmount <= 0)
                circleColor = Vector3.Lerp(baseColor, negativeColor, -colorInterpolationAmount);
            else
                circleColor = Vector3.Lerp(baseColor, positiveColor, colorInterpolationAmount);
        }

        private void LaunchProjectile(GamePadState gamePadState, GameTime gameTime)
        {
            // Right-stick readings of length 0.05 or less count as not aiming.
            if (gamePadState.ThumbSticks.Right.Length() > 0.05f)
            {
                IsFiring = true;

                Vector2 aimDirection = gamePadState.ThumbSticks.Right * new Vector2(1, -1);

                // IsFiring stays true during cooldown; only projectile creation waits for
                // elapsedTime to pass lastShot + CoolDown.
                if (elapsedTime > lastShot + CoolDown)
                {
                    lastShot = elapsedTime;

                    // Normalises aim to ProjectileSpeed: stick (0.6, 0.8) becomes aim (0.6, -0.8)
                    // and velocity (390, -520). The epsilon keeps the divisor above zero.
                    Vector2 velocity = ProjectileSpeed * aimDirection /
                        (aimDirection.Length() + float.Epsilon);

                    if (UsingMissiles)
                    {
                        Screen.AddProjectile(new HomingMissile(Position, velocity, this));
                        Screen.AudioManager.PlayCue("missile");
                        Screen.VibrationManager.SetVibration(logicalPlayer.PlayerIndex, 0.4f, 0.4f, TimeSpan.FromMilliseconds(250));
                    }
                    else
                    {
                        Screen.AddProjectile(new PlayerProjectile(Position, velocity, this));
                        Screen.AudioManager.PlayCue("laser");
                    }

                    logicalPlayer.ProjectilesLaunched++;
                }
            }
            else
            {
                IsFiring = false;
            }
        }
        #endregion

        #region Health and damage
        public bool DecreaseHealth(float damage)
        {
            // The white hit flash starts even for zero damage.
            hitTimer = TimeSpan.FromSeconds(0.12);

            // Armour halves both the health loss and the recorded damage: 3 damage costs 1.5.
            if (!IncreasedArmor)
            {
                Health -= damage;
                logicalPlayer.DamageTaken += damage;
            }
            else
            {
                Health -= damage / 2;
                logicalPlayer.DamageTaken += damage / 2;
            }

            // At or below zero health the player explodes, vibrates the controller and is removed
            // from the screen, and the method returns true.
            if (Health <= 0)
            {
                Screen.AddExplosion(new Explosion(Position, Screen, 50, Color));
                Screen.VibrationManager.SetVibration(logicalPlayer.PlayerIndex, 0.5f, 0.5f, TimeSpan.FromMilliseconds(400));
                Screen.RemovePlayer(this);
            }
            else if (damage > 0)
            {
                Screen.AudioManager.PlayCue("player_hurt");
            }
            // Every call, including fatal ones, restores the slow 5 s multiplier pace.
            multiplierInterval = TimeSpan.FromSeconds(5);
            return Health <= 0;
        }

        public bool Crash(float damage, double crashTime)
        {
            // The crash duration is in seconds and is set before damage so the crash blink still
            // starts on a non-fatal hit.
            crashTimer = TimeSpan.FromSeconds(crashTime);
            return DecreaseHealth(damage);
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (Freeze) return;
            DrawTraces(gameTime, spriteBatch);
            DrawPlayer(gameTime, spriteBatch);
        }

        public void DrawTraces(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (PlayerTrace trace in traces)
            {
                trace.Draw(gameTime, spriteBatch);
            }
        }

        public void DrawPlayer(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The ship rotates about a point 2 pixels left of its texture centre.
            Vector2 playerCenter = new Vector2(playerTexture.Width / 2, playerTexture.Height / 2)
                + new Vector2(-2, 0);

            spriteBatch.Draw(playerTexture, Position, null, Color.White,
                Angle, playerCenter, 1.0f, SpriteEffects.None, 0.5f);

            // Milliseconds is the 0–999 component, so the ring is hidden in alternating 100 ms
            // windows: 250 ms left gives 2 (hidden), 350 ms gives 3 (shown). The ship body above
            // is still drawn.
            if (Crashed && ((crashTimer.Milliseconds / 100) % 2) == 0)
                return;

            Color drawColor = hitTimer > TimeSpan.Zero ? Color.White : new Color(this.circleColor);
            

            if (!IncreasedArmor)
            {
                Vector2 circleCenter = new Vector2(circleTexture.Width / 2, circleTexture.Height / 2);
                spriteBatch.Draw(circleTexture, Position, null, drawColor,
                    circleRotation, circleCenter, 1.0f, SpriteEffects.None, 0.5f);
            }
            else
            {
                Vector2 thickCircleCenter = new Vector2(thickCircleTexture.Width / 2, thickCircleTexture.Height / 2);
                spriteBatch.Draw(thickCircleTexture, Position, null, drawColor,
                    circleRotation, thickCircleCenter, 1.0f, SpriteEffects.None, 0.5f);
            }
        }
        #endregion

        #region Trace
        public void RemoveTrace(PlayerTrace trace)
        {
            // List.Remove drops the first matching entry and does nothing if the trace is absent.
            traces.Remove(trace);
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Player numbers 0 to 3 get fixed colours; any other number gets white.
        /// </summary>
        public static Color GetColor(int playerNumber)
        {
            switch (playerNumber)
            {
                case 0:
                    return new Color(255, 60, 150);
                case 1:
                    return new Color(60, 255, 60);
                case 2:
                    return new Color(60, 255, 150);
                case 3:
                    return new Color(255, 240, 60);
                default:
                    return Color.White;
            }
        }
        #endregion
    }
}
