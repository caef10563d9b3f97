/*
 * Simulates a hanging cape as a chain of Verlet dots hung from a pivot and drawn with a
 * LineRenderer. Awake builds the chain, and it is rebuilt when an animation changes lineSize. Each
 * physics step pins dot 0 to the pivot and mirrors the chain if the pivot flipped. It then adds
 * gravity and a push opposite the reference body's horizontal velocity, runs the solver with a
 * position constraint and copies the dot positions into the line. ApplyForce lets other code push
 * the whole cape.
 */
using Eltato.Level;
using UnityEngine;
using Math = System.Math;

namespace Eltato.Effects.Simulation
{
    public class Cape : MonoBehaviour
    {
        [SerializeField] private Transform pivot;
        [SerializeField] private LineRenderer line;
        [SerializeField, Range(0, 20)] private float referenceMultiplier = 10;
        [SerializeField, Range(0, 10)] private int lineResolution = 4;
        [SerializeField, Range(0, 10)] private float lineSize = 1;
        [SerializeField, Range(0.1f, 10)] private float gravityScale = 1f;
        [SerializeField] private Rigidbody2D referenceBody;
        [SerializeField] private VerletSolver solver;
        private Vector2 lastPivotRight;
        private Vector2 lastPivotUp;
        private bool sceneLoaded;
        private float lastLineSize;

        private void Awake()
        {
            InitializeSimulation();
        }

        private void OnEnable()
        {
            LevelManager.OnLoadFinished += OnRoomLoaded;
        }

        private void OnDisable()
        {
            LevelManager.OnLoadFinished -= OnRoomLoaded;
        }

        /// <summary>
        /// A room load places the character at its entrance at once, so the next step lays the chain
        /// out under the pivot again instead of swinging it across the jump.
        /// </summary>
        private void OnRoomLoaded(Room room, DoorDirection doorDirection)
        {
            sceneLoaded = true;
        }

        private void OnDidApplyAnimationProperties()
        {
            // The animated lineSize is compared with the size the chain was built with, and only a
            // real change rebuilds the dots.
            if (Mathf.Abs(lastLineSize - lineSize) > Mathf.Epsilon) InitializeSimulation();
        }

        private void FixedUpdate()
        {
            if (solver.IsCalculatingConstraint) return;

            CheckSceneLoadToReset();
            CheckPivotFlipped();

            // Dot 0 is locked and pinned to the pivot every step, so the chain follows the
            // character.
            solver.SetDotPosition(0, (Vector2)pivot.position);
            solver.ApplyAccelerationToAllDots(Physics2D.gravity * gravityScale);

            // The component-wise product keeps only x and negates it: velocity (2, 5) with
            // multiplier 10 gives (-20, 0), so the cape trails behind the motion.
            if (referenceBody)
                solver.ApplyAccelerationToAllDots(referenceBody.velocity * Vector2.left * referenceMultiplier);

            solver.Solve(Time.fixedDeltaTime,
                new System.Action[]
                    {
                        CalculatePositionConstraint,
                    });

            for (var i = 0; i < solver.DotsCount; i++)
                line.SetPosition(i, solver.GetDotPosition(i));
        }

        public void ApplyForce(float force)
        {
            solver.ApplyAccelerationToAllDots(-lastPivotRight * force);
        }

        private void InitializeSimulation()
        {
            lastLineSize = lineSize;

            var dots = new System.Collections.Generic.List<Dot> { new Dot(pivot.position, true), };
            line.positionCount = lineResolution;
            // With lineSize 1 and resolution 4, the spacing is 0.25 and the dots sit 0, 0.25, 0.5
            // and 0.75 below the pivot.
            var size = lineSize / lineResolution;

            for (var i = 1; i < lineResolution; i++)
            {
                var height = size * i;
                var wheelPos = (Vector2)pivot.position - Vector2.up * height;
                line.SetPosition(i, wheelPos);

                var d = new Dot(wheelPos);
                dots.Add(d);
                // Each dot links to the previous one, making a single chain whose connection
                // lengths equal the spacing.
                dots[i - 1].Connect(d);
            }

            solver.SetDots(dots);
        }

        private void CheckSceneLoadToReset()
        {
            if (sceneLoaded)
            {
                ResetPositions();
                sceneLoaded = false;
            }
        }

        private void CheckPivotFlipped()
        {
            var newRight = pivot.right;
            // A facing flip swings right.x between about 1 and -1, a change of 2 that is well past
            // 0.5; small rotations stay under it.
            var flipped = Math.Abs(newRight.x - lastPivotRight.x) > 0.5f;

            lastPivotRight = newRight;
            lastPivotUp = pivot.up;

            if (flipped)
            {
                var pivotPos = solver.GetDotPosition(0);

                for (var i = 1; i < solver.DotsCount; i++)
                {
                    var relativePos = solver.GetDotPosition(i) - pivotPos;
                    relativePos.x *= -1;
                    var pos = relativePos + pivot.position;
                    solver.SetDotPosition(i, pos);
                    // Setting the last position too gives each mirrored dot no velocity, so the
                    // flip does not fling it.
                    solver.SetDotLastPosition(i, pos);
                }
            }
        }
        
        private void CalculatePositionConstraint()
        {
            var pivotPos = (Vector2)solver.GetDotPosition(0);

            for (int i = 1; i < solver.DotsCount; i++)
            {
                var dotPosition = (Vector2)solver.GetDotPosition(i);

                var velocity = dotPosition - pivotPos;

                // For dots offset along the pivot's right axis, moves each one halfway toward the
                // point on the pivot's up axis at the dot's world-up offset.
                if (Vector2.Dot(-lastPivotRight, velocity) < 0)
                {
                    var dot = Vector2.Dot(Vector2.up, velocity);
                    var desiredPosition = pivotPos + lastPivotUp * dot;
                    var pos = Vector2.Lerp(dotPosition, desiredPosition, 0.5f);
                    solver.SetDotPosition(i, pos);
                }
            }
        }

        private void ResetPositions()
        {
            // Uses the same layout as InitializeSimulation, with last positions matched so the
            // reset carries no velocity.
            var size = lineSize / lineResolution;

            for (var i = 0; i < lineResolution; i++)
            {
                var height = size * i;
                var pos = (Vector2)pivot.position - Vector2.up * height;

                solver.SetDotPosition(i, pos);
                solver.SetDotLastPosition(i, pos);
            }
        }

        private void OnDrawGizmosSelected()
        {
            var size = lineSize / lineResolution;
            var pivotPos = (Vector2)pivot.position;

            for (var i = 1; i < lineResolution; i++)
            {
                var wheelPos = pivotPos - Vector2.up * (size * i);
                var lastWheelPos = pivotPos - Vector2.up * (size * (i - 1));
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(lastWheelPos, wheelPos);
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(wheelPos, 0.04f);
            }
        }
    }
}
