// Stand-in for the Farseer Physics engine, which no registry serves: the members that PolygonDemo
// calls, under Farseer's namespaces. Bodies fall under the simulator's gravity; there are no
// forces and no collisions.
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Mathematics
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        internal readonly List<Body> Bodies = new List<Body>();

        public PhysicsSimulator(Vector2 gravity) { Gravity = gravity; }

        public Vector2 Gravity { get; }

        /// <summary>Moves each enabled body on by dt seconds under gravity.</summary>
        public void Update(float dt)
        {
            foreach (Body body in Bodies)
            {
                if (!body.Enabled)
                    continue;
                body.LinearVelocity = new Vector2(body.LinearVelocity.X + Gravity.X * dt, body.LinearVelocity.Y + Gravity.Y * dt);
                body.Position = new Vector2(body.Position.X + body.LinearVelocity.X * dt, body.Position.Y + body.LinearVelocity.Y * dt);
            }
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        public float Mass { get; set; }
        public float MomentOfInertia { get; set; }
        public Vector2 Position { get; set; }
        public Vector2 LinearVelocity { get; set; }
        public float Rotation { get; set; }
        public bool Enabled { get; set; }

        // No forces act in this stand-in, so there is nothing to clear.
        public void ClearForce() { }
        public void ClearTorque() { }
    }

    public class BodyFactory
    {
        public static readonly BodyFactory Instance = new BodyFactory();

        public Body CreateBody(PhysicsSimulator physicsSimulator, float mass, float momentOfInertia)
        {
            var body = new Body { Mass = mass, MomentOfInertia = momentOfInertia };
            physicsSimulator.Bodies.Add(body);
            return body;
        }
    }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Vertices : List<Vector2>
    {
        /// <summary>
        /// The polygon's moment of inertia about the origin for a unit mass, summed over the
        /// triangles that each edge makes with the origin.
        /// </summary>
        public float GetMomentOfInertia()
        {
            float numerator = 0, denominator = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i], b = this[(i + 1) % Count];
                float cross = a.X * b.Y - a.Y * b.X;
                numerator += cross * (a.X * a.X + a.X * b.X + b.X * b.X + a.Y * a.Y + a.Y * b.Y + b.Y * b.Y);
                denominator += cross;
            }
            return numerator / (6 * denominator);
        }
    }

    /// <summary>A body's collision shape; this stand-in has no collisions.</summary>
    public class Geom
    {
        public float FrictionCoefficient { get; set; }
        public object Tag { get; set; }
    }

    public class GeomFactory
    {
        public static readonly GeomFactory Instance = new GeomFactory();

        public Geom CreatePolygonGeom(PhysicsSimulator physicsSimulator, Body body, Vertices vertices, float collisionGridCellSize) => new Geom();
    }
}
