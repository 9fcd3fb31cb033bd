/*
 * Enemy that imitates a player ship: it takes its colour, charge and hit flash from a target
 * player and leaves a trail of traces. It steers by a randomly chosen acceleration plus gravity
 * and quadratic air drag, and fires straight at the target. MasterUpdate does all per-frame work.
 * Update and Draw run it and the drawing helpers only when no boss is set, so while a boss holds
 * this object those steps run only if the boss calls them. RemoveFromScreen reports the removal
 * back to that boss.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace MagneticWars
{
    class EnemyFakePlayer : Enemy
    {
        /// <summary>
        /// Radians the circle turns per update for each unit of copied charge.
        /// </summary>
        private const float circleAngularVelocity = 0.1f;
        private Texture2D playerTexture;
        private List<PlayerTrace> traces;
        private TimeSpan elapsedTime;
        /// <summary>
        /// Heading kept for when velocity drops to zero, so the sprite does not snap back to angle
        /// 0.
        /// </summary>
        private Vector2 lastNonZeroVelocity;
        private TimeSpan lastShot = new TimeSpan();
        private float circleRotation;
        public Vector2 Acceleration;
        public Player targetPlayer;
        private TimeSpan lastTraceTime;
        private TimeSpan traceInterval = TimeSpan.FromMilliseconds(20);
        public TimeSpan CoolDown { get; set; }
        public float ProjectileSpeed { get; set; }
        private float maxAcceleration;
        public float accelerationConstant { get; set; }
        public float AirResistance { get; set; }
        public float fakeCharge = 0;
        public bool shootingAllowed = true;
        public bool freeze;
        public EnemyConfusionBoss boss;
        /// <summary>
        /// While positive, the circle is drawn white.
        /// </summary>
        public TimeSpan hitTimer; // for the bossfight


        public EnemyFakePlayer(Vector2 position, Vector2 velocity, 
GameplayScreen screen, TimeSpan spawnTime, bool freeze)
            : base(position, velocity, screen, spawnTime)
        {
            Health = 20f;
            // On Impossible with more than one player, this enemy is weaker on level 8 and fires
            // more slowly on level 10.
            if (screen.Difficulty==Difficulty.Impossible &&
screen.LevelNumber==8 && screen.LogicalPlayers.Length>1) Health=15;
            HitScore = 110;
            KillScore = 300;
            CoolDown = TimeSpan.FromMilliseconds(150);
            if (screen.LogicalPlayers.Length>1 && 
screen.Difficulty==Difficulty.Impossible && screen.LevelNumber==10) 
CoolDown=TimeSpan.FromMilliseconds(250);
ProjectileSpeed = 650f;
            maxAcceleration = 2700f;
            accelerationConstant = 2700f;
            // The spawn velocity doubles as the first acceleration, and AI keeps applying it until
            // it picks a new one.
            Acceleration = velocity;
            AirResistance = 0.015f;
            lastShot = new TimeSpan(0);
            traces = new List<PlayerTrace>();
fakeCharge=0;
CrashTime=TimeSpan.FromSeconds(0.5);
this.freeze=freeze;
            LoadContent();
        }

        private void LoadContent()
        {
            playerTexture = Screen.Content.Load<Texture2D>("Sprites/player");
            Texture = Screen.Content.Load<Texture2D>(
"Sprites/player_circle");
        }

        public override void Update(GameTime gameTime)
        {
if (boss==null) MasterUpdate(gameTime);
}



public void MasterUpdate(GameTime gameTime)
{
// A frozen fake player skips movement, shooting and traces, but still copies the target's charge
// at the end.
if (!freeze) {
if (hitTimer>TimeSpan.Zero) hitTimer-=gameTime.ElapsedGameTime;

            AI();
            //shooting
	if (targetPlayer != null && elapsedTime > lastShot + 
	CoolDown && shootingAllowed) {
		// Below Impossible it fires when the target moves slower than 250, or on a 1% chance per
		// eligible update. On Impossible it fires at every cooldown on level 10, and otherwise
		// only while the target is firing.
		if (Screen.Difficulty!=Difficulty.Impossible)
	{
                Vector2 velocity = targetPlayer.Velocity;

	 if (velocity.Length() < 250 || Random.NextDouble() > 0.99) {  //Then its time to shoot!!
                    lastShot = elapsedTime;
                    LaunchProjectiles();
Screen.AudioManager.
	PlayCue("laser");
                }
	}

else if (Screen.LevelNumber==10)
    {
lastShot=elapsedTime;
LaunchProjectiles();
Screen.AudioManager.PlayCue("laser");
}
else if (targetPlayer.IsFiring)
{
     lastShot = elapsedTime;
               LaunchProjectiles();
   Screen.AudioManager.PlayCue("laser");
   }
            }
base.Update(gameTime);
            // The clock advances after the shot check, so the cooldown is compared against time up
            // to the previous update.
            elapsedTime += gameTime.ElapsedGameTime;
            //Update our angle if our velocity isn't zero
            if (Velocity != Vector2.Zero) {
                lastNonZeroVelocity = Velocity;
            }
            // Before any movement lastNonZeroVelocity is zero, and Atan2(0, 0) gives an angle of
            // 0.
            Angle = (float)Math.
	Atan2(lastNonZeroVelocity.Y, lastNonZeroVelocity.X);

            
            // At most one trace is added per update, and only after more than 20 ms have passed
            // since the last one.
            if (elapsedTime > lastTraceTime + 
	traceInterval) {
                lastTraceTime = elapsedTime;
                traces.Add(new PlayerTrace(Position, 
	this, Color));
            }
            // The list is walked from the end so that removing an entry during its update, as
            // RemoveTrace allows, does not skip entries still to be visited.
            for (int i = traces.Count - 1; i >= 0; i--) {
		traces[i].Update(gameTime);
            }
            Vector2 gravity = Screen.GameFrame.
	GetAcceleration(this);
            // Drag grows with the square of speed: at velocity (100, 0) it is -0.015 * 100 * (100,
            // 0) = (-150, 0).
            Vector2 airResistance = -AirResistance 
	* Velocity.Length() * Velocity;
            AddForce(gravity, airResistance);

	// A target that has left the player list is replaced. The null checks that follow allow for
	// RandomPlayer finding none.
	if (!Screen.Players.Contains(targetPlayer))
	targetPlayer=Screen.RandomPlayer();

	if (targetPlayer!=null) {
	Color=new Color(targetPlayer.circleColor);
          	// With zero charge the circle follows the heading. Otherwise it spins by charge times
          	// 0.1 per update, so charge 2 turns it -0.2 radians. The charge used here is the one
          	// copied on the previous update.
          	if (fakeCharge==0)
		circleRotation=Angle;
		else circleRotation-=fakeCharge*
circleAngularVelocity;
          }
            }

if (targetPlayer!=null)
{
// This runs even when frozen. Under a boss, the hit flash mirrors the target's instead of being
// set by DecreaseHealth.
fakeCharge=targetPlayer.Charge;
if (boss!=null) hitTimer=targetPlayer.hitTimer;
}
        }
private void AI() {
            if (targetPlayer != null) {
                // distance becomes a unit vector from the target to this enemy. Adding
                // float.Epsilon keeps the division finite when the two overlap.
                Vector2 distance = Position - 
                    targetPlayer.Position;
                distance /= distance.Length() + 
                    float.Epsilon;
                // This is the cosine of the angle between the target's facing and the direction to
                // us. Above 0.9 means we sit within about 26 degrees in front of its nose.
                double positionAngle = distance.X * 
                    Math.Cos(targetPlayer.Angle) +
                    distance.Y * Math.Sin(targetPlayer.Angle);
                Vector2 ourSide = Acceleration 
                    / (Acceleration.Length() + 
                    float.Epsilon);
                // Near 1 in magnitude when our current push runs along the line to the target.
                double sidePosition = distance.X * 
                    ourSide.X + distance.Y * 
                    ourSide.Y;
                // if in a reasonable location, 
                // take a fraction of 0.5
                if (positionAngle > 0.9 &&
                    Math.Abs(sidePosition) > 0.7) {
                    // Random.Next(0, 2) is 0 or 1, so the new push is 90 degrees to either side of
                    // the target's facing, moving us out from in front of it.
                    double sideAngle = targetPlayer.Angle
                        + (Random.Next(0,2) - 0.5) * Math.PI;
                    Acceleration = accelerationConstant 
                        *
                        new Vector2((float)Math.Cos(sideAngle),
                    (float)Math.Sin(sideAngle));
                }
                else if (Random.NextDouble() > 0.99) {
                    // Example: a random fraction of 0.5 gives 2700 * (0.3 + 0.35) = 1755.
                    accelerationConstant = 
                        maxAcceleration * 
                        (0.3f + 0.7f * 
                        Random.NextFloat());
                } // change acceleration constant randomly
                else if (Health > 5 && 
                    Random.NextDouble() > 0.98) {
                    // -distance points at the target, so with more than 5 health it occasionally
                    // charges straight in.
                    Acceleration = -accelerationConstant *
                        distance;
                } else if (Random.NextDouble() > 0.95) {
                    // Turns the push away from the current heading by 0.5 minus a random fraction,
                    // in radians.
                    float random = 0.5f - 
                        Random.NextFloat();
                    Acceleration = 
                        accelerationConstant * new 
                        Vector2((float)Math.Cos(Angle + 
                        random),
                        (float)Math.Sin(Angle + random));
                }
            }
            // Applied on every call, with or without a target, so the last chosen acceleration
            // keeps pushing.
            AddForce(Acceleration);
        }

        public void RemoveTrace(PlayerTrace trace) {
            traces.Remove(trace);
        }

        private void LaunchProjectiles() {
            if (targetPlayer != null) {
                Vector2 distance = targetPlayer.
                    Position - Position;
                // Aims at the target's current position with no lead, and the projectile takes the
                // target's colour. At zero distance, Atan2 gives 0 and the shot goes along +x.
                double angle = Math.Atan2(distance.Y,
                    distance.X);
                Vector2 velocity = ProjectileSpeed *
                    new Vector2((float)Math.Cos(angle), 
                        (float)Math.Sin(angle));
                Screen.AddProjectile(new 
                    EnemyProjectile(Position, velocity, this,
                    targetPlayer.Color));
            }
        }

        public override void AddToScreen() {
            // The target is picked on entry so its colour is set before the first frame.
            targetPlayer = Screen.RandomPlayer();
if (targetPlayer != null)
    Color = targetPlayer.Color;
base.AddToScreen();
        }

        protected override void RemoveFromScreen() {
            if (boss!=null) boss.RemoveFakePlayer(this);
            base.RemoveFromScreen();
        }

public override bool DecreaseHealth(float damage) {
       
       if (boss==null) 
{
// Standalone, a hit makes the circle flash white for 0.12 s. Under a boss the flash is copied from
// the target instead.
hitTimer=TimeSpan.FromSeconds(0.12);
}
        return base.DecreaseHealth(damage);
    }


        public override void Draw(GameTime gameTime, 
            SpriteBatch spriteBatch)
        {
if (boss==null) {
DrawTraces(gameTime, spriteBatch);
DrawFakePlayer(gameTime,spriteBatch);
}
}

        public void DrawTraces(GameTime gameTime, SpriteBatch spriteBatch) {
            foreach (PlayerTrace trace in traces) {
                trace.Draw(gameTime, spriteBatch);
            }
        }

        public void DrawFakePlayer(GameTime gameTime, 
            SpriteBatch spriteBatch)
        {
            // Centre of the ship texture, shifted 2 pixels along x.
            Vector2 origin = new Vector2(playerTexture.Width / 2,
                playerTexture.Height / 2) + new Vector2(-2,0);
            spriteBatch.Draw(playerTexture, Position, null, 
                Color.White, Angle, origin, 1, 
                SpriteEffects.None, 0.5f);
            Color color=Color;
if (hitTimer>TimeSpan.Zero) color=Color.White;            
spriteBatch.Draw(Texture, Position, null,
                color, circleRotation, TextureOrigin, 1, 
                SpriteEffects.None, 0.5f);
        }
    }
}
