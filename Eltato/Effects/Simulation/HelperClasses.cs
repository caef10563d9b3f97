/*
 * Data types for the Verlet simulations: a Dot holds its current and previous position plus
 * pending acceleration, and a Connection links two dots with the rest length measured when it was
 * made.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Effects.Simulation
{
    public class Connection
    {
        public float length;
        private Dot dotA;
        private Dot dotB;

        public Connection(Dot dotA, Dot dotB)
        {
            this.dotA = dotA;
            this.dotB = dotB;
            length = (dotA.position - dotB.position).magnitude;
        }

        public Dot Other(Dot dot)
        {
            // Returns dotB only when given dotA; any other argument gives dotA.
            return dotA == dot ? dotB : dotA;
        }
    }

    public class Dot
    {
        public bool locked;
        public Vector3 position;
        public Vector3 lastPosition;
        public Vector3 acceleration;

        public List<Connection> connections = new List<Connection>();

        public Dot(Vector3 position, bool locked = false)
        {
            this.locked = locked;
            this.position = position;
            // A matching last position means the dot starts at rest.
            lastPosition = position;
        }

        public void Connect(Dot dot)
        {
            var connection = new Connection(this, dot);
            connections.Add(connection);
            // The same Connection goes into both lists, so either end can find the other.
            dot.connections.Add(connection);
        }

        public Vector3 GetVelocityDirection()
        {
            return (position - lastPosition).normalized;
        }
    }
}
