/*
 * Moves an object along a Catmull-Rom spline through a list of waypoints, one short step per call.
 * The object's starting position is stored twice at the front so the first segment leaves from it.
 * A non-repeating path duplicates the last waypoint so it ends there and then stays put. A
 * repeating path drops the two start copies after two segments and then cycles through the
 * waypoints by modulo.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MagneticWars
{
    class WaypointSystem
    {
        GameObject gameObject;
        List<Vector2> waypoints;
        int currentWaypoint = 0;
        float amount = 0f;
        bool repeat;
        bool removedStartPosition = false;

        public WaypointSystem(GameObject gameObject, List<Vector2> waypoints, bool repeat)
        {
            if (waypoints.Count == 0)
            {
                // An empty list gets the object's position added, which changes the caller's list
                // as well.
                waypoints.Add(gameObject.Position);
            }
            this.gameObject = gameObject;
            this.waypoints = new List<Vector2>();
            this.repeat = repeat;

            this.waypoints.Add(gameObject.Position);
            this.waypoints.Add(gameObject.Position);
              
            for (int i = 0; i < waypoints.Count; i++)
            {
                this.waypoints.Add(waypoints[i]);
            }
            if (!repeat)
            {
                this.waypoints.Add(waypoints[waypoints.Count - 1]);
            }
        }

        public Vector2 GetNextPosition(GameTime gameTime)
        {
            // A non-repeating path with n waypoints stores n+3 points and runs segments 0 to n-1.
            // After that, the object's own position is returned.
            if (currentWaypoint + 3 < waypoints.Count || repeat)
            {
                Vector2 position;
                int waypointCount;
                do
                {
                    waypointCount = waypoints.Count;
                    position = Vector2.CatmullRom(waypoints[currentWaypoint % waypointCount], waypoints[(currentWaypoint + 1) % waypointCount], waypoints[(currentWaypoint + 2) % waypointCount], waypoints[(currentWaypoint + 3) % waypointCount], amount);
                    // The step per iteration scales with speed: at speed 100 it is 0.0003.
                    // Iteration stops once the curve point lies at least speed·dt from the object,
                    // about 1.67 units at 60 fps. At zero speed the distance test cannot pass, so
                    // the loop runs once.
                    amount += 0.000003f * gameObject.Velocity.Length();
                }
                while (amount <= 1.0f && Vector2.Distance(position, gameObject.Position) < gameTime.ElapsedGameTime.TotalSeconds * gameObject.Velocity.Length());

                if (amount > 1.0f)
                {
                    amount -= 1.0f;
                    currentWaypoint++;
                    // After the first two segments of a repeating path, the two start copies are
                    // removed. Old index 2 becomes 0, so the path continues smoothly and the start
                    // point is never revisited.
                    if (currentWaypoint == 2 && repeat && !removedStartPosition)
                    {
                        currentWaypoint = 0;
                        waypoints.RemoveAt(0);
                        waypoints.RemoveAt(0);
                        removedStartPosition = true;
                    }
                }
                return position;
            }
            else
            {
                return gameObject.Position;
            }
        }
    }
}
