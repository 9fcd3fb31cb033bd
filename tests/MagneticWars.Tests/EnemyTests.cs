/*
 * Tests single enemy types inside a running level. Each test opens a level through Show, places or
 * fetches an enemy, then drives it frame by frame with Play or by calling its own Update, and
 * finally asserts on positions, health and the screen's Enemies list. Level numbers are passed as
 * indexes one below the level class name. Several tests read or call private members by reflection
 * with NonPublic, so renaming those members fails only when the test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Xunit;

namespace MagneticWars.Tests
{
    public class EnemyTests
    {
        /// <summary>
        /// Instance members only; a static non-public member would not be found with these flags.
        /// </summary>
        const BindingFlags NonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Opens the level on Normal for one player and runs one real game frame before handing the
        /// screen to the test.
        /// </summary>
        static GameplayScreen Show(int levelNumber)
        {
            GameplayScreen screen = TestGame.Play(levelNumber, Difficulty.Normal, 1);
            TestGame.Step();
            return screen;
        }

        // Plays the given number of frames of 1/60 s.
        static void Play(GameplayScreen screen, int frames)
        {
            // Calls GameplayScreen.Update directly, outside the game loop. Each GameTime carries
            // zero total time, so only the elapsed 1/60 s advances.
            for (int i = 0; i < frames; i++)
                screen.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0)), false, false);
        }

        [Fact]
        public void FlowerTurnsItsPetalsAndDiesWithTheLastOne()
        {
            GameplayScreen screen = Show(9); // Level10, whose boss is a flower
            // BossMode is set by the initializer, so it is already true when AddToScreen runs on
            // the next line.
            EnemyFlower flower = new EnemyFlower(new Vector2(900, 360), Vector2.Zero, screen, TimeSpan.Zero, 100)
                                     { BossMode = true };
            flower.AddToScreen();
            // AddToScreen put the petals into the same Enemies list as the flower, which is where
            // they are looked up.
            EnemyFlowerPetals[] petals = screen.Enemies.OfType<EnemyFlowerPetals>().ToArray();
            Assert.Equal(5, petals.Length);
            Assert.DoesNotContain(petals, petal => petal.ColorAlpha == 255); // each starts at its own random alpha

            Vector2 start = petals[0].Position;
            Play(screen, 30);
            // 30 updates at 0.02 per update give an angle of 0.6, checked to three decimals.
            Assert.Equal(30 * 0.02, petals[0].flowerAngle, 3);
            Assert.InRange(Vector2.Distance(petals[0].Position, flower.Position), 99, 101);
            // On a radius of about 100, turning 0.6 rad moves a petal along a chord of 2 * 100 *
            // sin(0.3), about 59 px, so more than 50 shows that it went round the flower.
            Assert.True(Vector2.Distance(start - flower.Position, petals[0].Position - flower.Position) > 50);

            // Each petal dies from a single projectile hit. With all five gone the flower is left
            // at Health 1, and it only reaches 0 and leaves Enemies on the next frame.
            foreach (EnemyFlowerPetals petal in petals)
                Assert.True(petal.DecreaseHealthProjectile(1));
            Assert.Equal(1, flower.Health);
            Play(screen, 1);
            Assert.Equal(0, flower.Health);
            Assert.DoesNotContain(flower, screen.Enemies);
        }

        [Fact]
        public void AlienFallsApartBrickByBrickAndDiesWithTheLastBrick()
        {
            GameplayScreen screen = Show(4); // Level5, with lego aliens
            EnemyLegoAlien alien = new EnemyLegoAlien(new Vector2(900, 300), Vector2.Zero, screen, TimeSpan.Zero,
                                                      Color.White, Color.Red, 2, 0);
            alien.AddToScreen();
            // This is a lambda rather than one array, because bricks leave Enemies as they are
            // hit; the alien field filters out bricks of other aliens.
            Func<EnemyLegoBrick[]> bricks = () => screen.Enemies.OfType<EnemyLegoBrick>().Where(b => b.alien == alien).ToArray();
            Assert.Equal(20, bricks().Length);

            // a shot on any brick flashes the whole alien and knocks one brick off
            Assert.False(bricks()[0].DecreaseHealthProjectile(1));
            // A hitTimer above zero is the flash of the whole alien.
            Assert.True(alien.hitTimer > TimeSpan.Zero);
            Assert.Equal(19, bricks().Length);
            // a crash takes the brick crashed into
            Assert.True(bricks()[0].DecreaseHealthPlayer(1));
            Assert.Equal(18, bricks().Length);

            // Each brick is worth 30 for the argument 1.
            Assert.Equal(30, bricks()[0].GetScore(1));
            // 18 bricks remain and each shot knocks off one. The call in the loop condition is
            // itself a shot, so the count ends at 18, with the last call returning true as the
            // final brick goes.
            int shots = 1;
            while (!bricks()[0].DecreaseHealthProjectile(1))
                shots++;
            Assert.Equal(18, shots);
            Assert.DoesNotContain(alien, screen.Enemies);
        }

        [Fact]
        public void TetrisBossClearsItsLastWaveBeforeItDies()
        {
            // Index 10 is the last level; GetLevel(11) throws, as GameplayTests checks.
            GameplayScreen screen = Show(10); // Level11, whose boss this is
            EnemyTetrisBoss boss = new EnemyTetrisBoss(screen, TimeSpan.Zero);
            boss.AddToScreen();

            // Five phases fast-forwarded, one piece sent each update; the pieces are taken off as they come.
            GameTime longUpdate = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(14));
            // Every alien and brick is removed before each update, so the condition only sees what
            // the latest 14 s update sent. The loop stops on the first update that sends 100 or
            // more aliens at once.
            while (screen.Enemies.Count(e => e is EnemyLegoAlien) < 100)
            {
                screen.Enemies.RemoveAll(e => e is EnemyLegoAlien || e is EnemyLegoBrick);
                boss.Update(longUpdate);
            }

            // The last wave crosses the screen and is gone before the boss dies.
            Play(screen, 6 * 60);
            // 360 frames of 1/60 s are 6 s. Loose bricks whose alien is null may remain; only
            // aliens, and bricks still joined to one, must be gone, since && binds before ||.
            Assert.DoesNotContain(screen.Enemies, e => e is EnemyLegoAlien || e is EnemyLegoBrick b && b.alien != null);
            // The boss then still has its last hit point; after 90 more frames (1.5 s) it has
            // none.
            Assert.Equal(1, boss.Health);
            Play(screen, 90);
            Assert.Equal(0, boss.Health);
        }

        [Fact]
        public void WaypointEnemyFollowsItsPathAndStandsStillOnAnEmptyOne()
        {
            GameplayScreen screen = Show(1);
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
            EnemyCircle circle = new EnemyCircle(new Vector2(640, 360), new Vector2(150, 0), screen, TimeSpan.Zero, Color.Red);

            WaypointSystem path = new WaypointSystem(circle, new List<Vector2> { new Vector2(900, 360), new Vector2(640, 600) }, true);
            // One frame at 150 px/s is 2.5 px, the lower bound; the range allows up to twice that.
            Assert.InRange(Vector2.Distance(path.GetNextPosition(frame), circle.Position), 2.5, 5); // 150 px/s

            WaypointSystem empty = new WaypointSystem(circle, new List<Vector2>(), true);
            // This runs on a task with a 5 s limit, so a search for the next position that never
            // returns on an empty list fails this test instead of hanging the run. The result must
            // be the enemy's current position.
            Task<Vector2> next = Task.Run(() => empty.GetNextPosition(frame));
            Assert.True(next.Wait(TimeSpan.FromSeconds(5)));
            Assert.Equal(circle.Position, next.Result);
        }

        [Fact]
        public void DeadLegoBossKillsEachEnemyLeftWithOneHitAndThenLeaves()
        {
            GameplayScreen screen = Show(7); // Level8, whose boss this is
            EnemyLegoBoss boss = new EnemyLegoBoss(new Vector2(900, 360), screen, TimeSpan.Zero);
            ((List<EnemyLegoBrickPart>)typeof(EnemyLegoCreation).GetProperty("LegoBricks", NonPublic).GetValue(boss)).Clear();
            EnemyFakePlayer survivor = new EnemyFakePlayer(new Vector2(300, 300), Vector2.Zero, screen, TimeSpan.Zero, true);
            // Enemies then holds only the boss and the survivor, so Assert.Empty below means both
            // have left.
            screen.Enemies.Clear();
            screen.Enemies.AddRange(new Enemy[] { boss, survivor });

            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
            // Runs up to 1000 frames, stopping at the first frame in which the survivor's Health
            // drops below its starting 20.
            for (int i = 0; i < 1000 && survivor.Health == 20; i++)
                boss.Update(frame);
            Assert.DoesNotContain(survivor, screen.Enemies);
            // One more update is needed before IsDead turns true and the boss leaves the list.
            boss.Update(frame);
            Assert.True(boss.IsDead);
            Assert.Empty(screen.Enemies);
        }

        [Fact]
        public void CircleBossPullsBackItsShotsInTheFrameOneOfThemIsGone()
        {
            GameplayScreen screen = Show(1); // Level2, whose boss this is
            EnemyCircleBoss boss = new EnemyCircleBoss(new Vector2(900, 360), screen, TimeSpan.Zero);
            // The boss's private projectiles list, filled by hand with one active shot and one
            // inactive shot.
            List<CircleBossProjectile> shots = (List<CircleBossProjectile>)typeof(EnemyCircleBoss).GetField("projectiles", NonPublic).GetValue(boss);
            CircleBossProjectile flying = new CircleBossProjectile(new Vector2(300, 360), new Vector2(-500, 0), boss, 0);
            CircleBossProjectile gone = new CircleBossProjectile(new Vector2(300, 500), new Vector2(-500, 0), boss, 0) { Active = false };
            shots.AddRange(new[] { flying, gone });

            // A single call of the private UpdateProjectiles must both drop the inactive shot and
            // set LeftBoss on the one still flying.
            typeof(EnemyCircleBoss).GetMethod("UpdateProjectiles", NonPublic).Invoke(boss, null);
            Assert.Equal(new[] { flying }, shots);
            Assert.True(flying.LeftBoss);
        }

        [Fact]
        public void FakePlayerInFrontOfItsTargetDodgesSidewaysToEitherSide()
        {
            GameplayScreen screen = Show(4); // Level5, whose boss sends fake players
            Player target = screen.Players[0];
            // Angle 0 and the +X offset below put the fake in front of the target, as the test
            // name has it.
            target.Angle = 0;
            EnemyFakePlayer fake = new EnemyFakePlayer(Vector2.Zero, Vector2.Zero, screen, TimeSpan.Zero, false) { targetPlayer = target };
            MethodInfo ai = typeof(EnemyFakePlayer).GetMethod("AI", NonPublic);

            HashSet<float> sides = new HashSet<float>();
            // The side is chosen at random, so 40 tries are made from the same start, with
            // position and acceleration reset each time. Both signs of Y must turn up at least
            // once.
            for (int i = 0; i < 40; i++)
            {
                fake.Position = target.Position + new Vector2(200, 0);
                fake.Acceleration = new Vector2(1, 0);
                ai.Invoke(fake, null);
                Assert.InRange(fake.Acceleration.X, -1, 1);
                // The sideways push has exactly the size of accelerationConstant, to two decimals,
                // while X stays within ±1.
                Assert.Equal(fake.accelerationConstant, Math.Abs(fake.Acceleration.Y), 2);
                // Math.Sign gives an int, which widens to float for the set.
                sides.Add(Math.Sign(fake.Acceleration.Y));
            }
            Assert.Equal(2, sides.Count);
        }

        [Fact]
        public void BlockIsRemovedOnlyOnceItDriftsPastTheMarginAroundTheScreen()
        {
            GameplayScreen screen = Show(2); // Level3, which sends blocks
            // Added straight to Enemies rather than through AddToScreen. One update runs first, so
            // the block has run once at the centre.
            EnemyBlock block = new EnemyBlock(new Vector2(640, 360), Vector2.Zero, screen, TimeSpan.Zero, 1);
            screen.Enemies.Add(block);
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
            block.Update(frame);

            // The block is still kept when it sits 10 px beyond its radius past either edge.
            foreach (float x in new[] { -block.Radius - 10, MainGame.TargetResolutionWidth + block.Radius + 10 })
            {
                // Position and myPosition are both set, since the block keeps its own myPosition
                // apart from Position.
                block.Position = block.myPosition = new Vector2(x, 360);
                block.Update(frame);
                Assert.Contains(block, screen.Enemies);
            }
            // At 40 px beyond the left edge the block is removed, so the margin lies between 10
            // and 40 px past the radius.
            block.Position = block.myPosition = new Vector2(-block.Radius - 40, 360);
            block.Update(frame);
            Assert.DoesNotContain(block, screen.Enemies);
        }

        [Fact]
        public void HomingMissileFiredLeftTakesTheEnemyAheadAcrossTheHalfTurn()
        {
            GameplayScreen screen = Show(1);
            Player player = screen.Players[0];
            // ahead lies 300 px left and 3 px up; behind lies 300 px right, opposite to where the
            // missile flies.
            EnemyCircle ahead = new EnemyCircle(player.Position + new Vector2(-300, -3), Vector2.Zero, screen, TimeSpan.Zero, Color.Red);
            EnemyCircle behind = new EnemyCircle(player.Position + new Vector2(300, 0), Vector2.Zero, screen, TimeSpan.Zero, Color.Red);
            screen.Enemies.Clear();
            screen.Enemies.AddRange(new Enemy[] { ahead, behind });

            // The velocity (-500, 5) has an atan2 of about 3.13 rad, while the direction to ahead,
            // (-300, -3), has about -3.13 rad. They are 6.26 apart as raw numbers but only 0.02
            // apart once wrapped across ±π, and the constructor is expected to have stored ahead
            // in its private enemy field.
            HomingMissile missile = new HomingMissile(player.Position, new Vector2(-500, 5), player);
            Assert.Same(ahead, typeof(HomingMissile).GetField("enemy", NonPublic).GetValue(missile));
        }
    }
}
