/*
 * Steps a shared set of Dot objects with Verlet integration, then pulls connected dots back toward
 * their rest lengths. Solve integrates on the calling thread and starts the constraint pass on the
 * thread pool without awaiting it, so it returns before positions settle. IsCalculatingConstraint
 * is true while that pass runs. Accelerations add up through the ApplyAcceleration methods between
 * steps, and each integration clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Eltato.Effects.Simulation
{
    [Serializable]
    public class VerletSolver
    {
        [SerializeField, Range(1, 20)] private int iterations = 3;
        private System.Collections.Generic.List<Dot> dots;
        public bool IsCalculatingConstraint { get; private set; }

        public int DotsCount => dots.Count;

        public void SetDots(IEnumerable<Dot> newDots) => 
            dots = newDots.ToList();

        public Vector3 GetDotPosition(int index) =>
            dots[index].position;
        public Vector3 GetDotLastPosition(int index) =>
            dots[index].lastPosition;
        
        public void SetDotPosition(int index, Vector3 position) =>
            dots[index].position = position;
        public void SetDotLastPosition(int index, Vector3 lastPosition) =>
            dots[index].lastPosition = lastPosition;

        public void Solve(float deltaTime)
        {
            ApplyPhysics(deltaTime);
            // The returned task is discarded, so its completion and any exception are not observed
            // here.
            UniTask.RunOnThreadPool(() => CalculateMultipleConstraints());
        }

        public void Solve(float deltaTime, params Action[] extraConstraints)
        {
            ApplyPhysics(deltaTime);
            UniTask.RunOnThreadPool(() => CalculateMultipleConstraints(extraConstraints));
        }
        
        public void ApplyAccelerationToAllDots(Vector3 acceleration)
        {
            for (int i = 0; i < DotsCount; i++)
                ApplyAccelerationToDot(i, acceleration);
        }
        public void ApplyAccelerationToDot(int index, Vector3 acceleration)
        {
            if (dots[index].locked) return;
            dots[index].acceleration += acceleration;
        }

        private void CalculateMultipleConstraints(Action[] extraConstraints = null)
        {
            IsCalculatingConstraint = true;
            if (extraConstraints != null)
            {
                foreach (Action constraint in extraConstraints)
                {
                    constraint();
                }
            }

            // More passes bring links closer to their rest lengths, because fixing one link
            // disturbs its neighbours.
            for (int i = 0; i < iterations; i++)
                CalculateLengthConstraint();
            IsCalculatingConstraint = false;
        }

        private void CalculateLengthConstraint()
        {
            foreach (Dot dotA in dots)
            {
                foreach (Connection connection in dotA.connections)
                {
                    Dot dotB = connection.Other(dotA);
                    Vector3 middle = (dotA.position + dotB.position) / 2;
                    // Each end is placed half the rest length away from the midpoint. For example,
                    // A at x=0, B at x=3 and length 2 give middle 1.5 and direction (-1,0,0), so A
                    // moves to 0.5 and B to 2.5. If A is locked, only B moves and the gap becomes
                    // 2.5, which later iterations keep shrinking.
                    var direction = (dotA.position - dotB.position).normalized * connection.length / 2;

                    if (!dotA.locked)
                        dotA.position = middle + direction;
                    if (!dotB.locked)
                        dotB.position = middle - direction;
                }
            }
        }

        private void ApplyPhysics(float deltaTime)
        {
            foreach (Dot dot in dots)
            {
                if (dot.locked) continue;
                Vector3 tempPosition = dot.position;
                // Velocity is implicit: the last step (position minus lastPosition) is repeated,
                // then acceleration times dt² is added. For example, position 1, last 0.9,
                // acceleration -10 and dt 0.1 give 1 + 0.1 - 0.1 = 1.
                dot.position += dot.position - dot.lastPosition;
                dot.position += dot.acceleration * (deltaTime * deltaTime);
                dot.lastPosition = tempPosition;
                dot.acceleration = Vector2.zero;
            }
        }
    }
}
