/*
 * Simulates a damped spring chain of links that tethers a master object to a queue of slave
 * enemies, releasing them one after another. Links start evenly spaced from the master to a given
 * point. Each Update pulls the end links toward the master and the current slave, or toward a
 * random player once no slaves remain, and pulls each inner link toward its neighbours' midpoint.
 * When the first timer in releaseSpans runs out, the current slave is dropped and the next is
 * placed at the outer link and added to the screen. The slave and span lists are the caller's own
 * instances, and the chain removes entries from them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MagneticWars
{
    class EnemyChain : Enemy
    {
        List<GameObject> chainLinks;
        GameObject master;

        public Enemy slave;
        public Player player;
        public List<Enemy> slaveList;
        /// <summary>
        /// Indexed alongside slaveList: entry k is how long after the previous release (or after
        /// the start) the current slave stays attached.
        /// </summary>
        public List<TimeSpan> realeaseSpans;

        public EnemyChain(GameplayScreen screen, TimeSpan spawnTime, Vector2 position, GameObject master, List<Enemy> slaveList, List<TimeSpan> releaseSpans, int numberOfLinks, Color color)
            : base(new Vector2(-666, -666), Vector2.Zero, screen, spawnTime)
        {
            Health = 1f;
            this.master = master;
            this.slaveList = slaveList;
            this.realeaseSpans = releaseSpans;

            if (slaveList.Count > 0)
            {
                slave = slaveList[0];
            }

            chainLinks = new List<GameObject>();

            // Link i sits at fraction (i+1)/numberOfLinks from master to position, so the last
            // link lands exactly on position. With 4 links the fractions are 1/4, 2/4, 3/4 and 1.
            // Update reads chainLinks[1] and chainLinks[Count-2], so at least two links are
            // needed.
            for (int i = 0; i < numberOfLinks; i++)
            {
                GameObject link = new GameObject(Vector2.Zero, Vector2.Zero, screen);
                link.Texture = Texture = Screen.Content.Load<Texture2D>("Sprites/circle");
                link.Color = color;
                link.Position = master.Position + (i + 1) * (position - master.Position) / numberOfLinks;
                chainLinks.Add(link);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // ElapsedTime is advanced here directly because base.Update is never called. It is
            // reset at each release, so the spans are measured between releases.
            ElapsedTime += gameTime.ElapsedGameTime;

            if (slave != null)
            {
                if (slave is EnemyCircle || slave is EnemyHexagon)
                {
                    // Quadratic drag, -v·|v|·0.005, applied only to circle and hexagon slaves.
                    Vector2 dampingForce = -slave.Velocity * slave.Velocity.Length() * 0.005f;
                    slave.AddForce(dampingForce);
                }
                // Example: spans [3s, 2s] release the first slave at 3 s and the second 2 s later.
                // The released slave stays in play but is no longer pulled by the chain.
                if (realeaseSpans.Count > 0 && ElapsedTime > realeaseSpans[0])
                {
                    realeaseSpans.RemoveAt(0);
                    slaveList.Remove(slave);
                    if (slaveList.Count > 0)
                    {
                        slave = slaveList[0];
                        slave.Position = chainLinks[chainLinks.Count - 1].Position;
                        slave.AddToScreen();
                    }
                    else
                    {
                        slave = null;
                        // With the queue empty, the outer end latches onto a random player
                        // instead.
                        player = Screen.RandomPlayer();
                    }
                    ElapsedTime = TimeSpan.Zero;
                }
            }

            int forceModifier = 5;

            Vector2 distance = chainLinks[1].Position - chainLinks[0].Position;
            chainLinks[0].AddForce(forceModifier * distance);
            distance = chainLinks[chainLinks.Count - 2].Position - chainLinks[chainLinks.Count - 1].Position;
            chainLinks[chainLinks.Count - 1].AddForce(forceModifier * distance);

            if (master != null)
            {
                distance = master.Position - chainLinks[0].Position;
                // The link gets 4× the pull while the master gets only -1×, so the chain bends far
                // more than the master moves. The slave tether below uses the same ratio.
                chainLinks[0].AddForce((4 * forceModifier) * distance);
                master.AddForce((-forceModifier) * distance);
            }
            if (slave != null)
            {
                distance = slave.Position - chainLinks[chainLinks.Count - 1].Position;
                chainLinks[chainLinks.Count - 1].AddForce((4 * forceModifier) * distance);
                slave.AddForce((-forceModifier) * distance);
            }
            else if (player != null)
            {
                distance = player.Position - chainLinks[chainLinks.Count - 1].Position;
                // The player tether is equal and opposite at 1×, with no 4× factor on the link.
                chainLinks[chainLinks.Count - 1].AddForce((forceModifier) * distance);
                player.AddForce((-forceModifier) * distance);
            }

            for (int i = 1; i < chainLinks.Count - 1; i++)
            {
                // The sum of both neighbours minus twice this link equals twice the offset to
                // their midpoint, so each inner link is pulled toward the midpoint like a discrete
                // spring.
                distance = chainLinks[i - 1].Position + chainLinks[i + 1].Position - 2 * chainLinks[i].Position;
                chainLinks[i].AddForce(forceModifier * distance);
            }

            foreach (GameObject chain in chainLinks)
            {
                Vector2 dampingForce = -chain.Velocity * chain.Velocity.Length() * 0.005f;
                chain.AddForce(dampingForce);
                chain.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Only the links are drawn; base.Draw is not called.
            foreach (GameObject link in chainLinks)
            {
                link.Draw(gameTime, spriteBatch);
            }
        }

        public override void AddToScreen()
        {
            // The first slave is placed at the outer link and added before the chain itself.
            if (slave != null)
            {
                slave.Position = chainLinks[chainLinks.Count - 1].Position;
                slave.AddToScreen();
            }
            base.AddToScreen();
        }

        public void Attack(Vector2 velocity)
        {
            if (slave != null)
            {
                // Replaces the slave's velocity outright instead of adding force; with no slave it
                // does nothing.
                slave.Velocity = velocity;
            }
        }

        public void SetOuterLinkPosition(Vector2 position)
        {
            chainLinks[chainLinks.Count - 1].Position = position;
        }
        public Vector2 OuterLinkPosition()
        {
            return chainLinks[chainLinks.Count - 1].Position;
        }
    }
}
