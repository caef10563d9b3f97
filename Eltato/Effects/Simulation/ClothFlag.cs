/*
 * Simulates a waving flag. MeshDotsConnector turns a generated mesh into Verlet dots, and each
 * physics step pins the top row to the object. Wind gusts and gravity then accelerate the dots,
 * the solver runs, and the connector writes the results back. If stopSimulationWhenInvisible is
 * set, the component disables itself while off screen. Gizmos draw the vertices and, in play mode,
 * the connections and locked dots.
 */
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.Effects.Simulation
{
    public class ClothFlag : MonoBehaviour
    {
        [SerializeField] private bool simulate = true;
        [SerializeField] private bool stopSimulationWhenInvisible = true;

        [SerializeField] private MeshRenderer meshRenderer;
        [SerializeField] private MeshFilter meshFilter;
        [SerializeField] private MeshGenerator meshGenerator;
        [SerializeField] private VerletSolver solver;

        [SerializeField, VectorSlider(1, 20)] private Vector2 frequencyRange = new Vector2(4f, 4f);
        [SerializeField, VectorSlider(1, 20)] private Vector2 magnitudeRange = new Vector2(2f, 2f);

        private static readonly int MainTex = Shader.PropertyToID("_MainTex_ST");
        private MaterialPropertyBlock propertyBlock;
        private MeshDotsConnector dotsConnector;
        private float frequency = 4;
        private float magnitude = 2;
        private float timer;

        private void Reset()
        {
            meshFilter = GetComponentInChildren<MeshFilter>();
        }

        private void OnBecameInvisible()
        {
            if (stopSimulationWhenInvisible) enabled = false;
        }

        private void OnBecameVisible()
        {
            if (stopSimulationWhenInvisible) enabled = true;
        }

        private void Start()
        {
            // The timer starts equal to the gust interval, so the first physics step fires a gust
            // at once.
            frequency = frequencyRange.RandomRange();
            timer = frequency;
            RegenerateMesh();
        }

        private void FixedUpdate()
        {
            if (simulate && !solver.IsCalculatingConstraint)
            {
                // The first Sections.x + 1 dots are treated as the top row: with 4 sections that
                // is 5 dots spaced QuadSize.x apart, starting from TopLeft.
                for (var i = 0; i <= meshGenerator.Sections.x; i++)
                    dotsConnector.Dots[i].position = transform.position + meshGenerator.TopLeft + Vector3.right *
                                                     (i * meshGenerator.QuadSize.x);
                ApplyWind();
                solver.ApplyAccelerationToAllDots(Physics2D.gravity);
                solver.Solve(Time.fixedDeltaTime);

                dotsConnector.UpdateDots(transform.position);
            }
        }

        private void RegenerateMesh()
        {
            meshFilter.sharedMesh = meshGenerator.UpdateMesh();
            SetTextureTilling();
            if (Application.isPlaying)
                dotsConnector = new MeshDotsConnector(meshGenerator, solver, transform.position);
        }

        private void ApplyWind()
        {
            timer += Time.fixedDeltaTime;
            // Each gust picks a new magnitude and a new interval to the next gust from their
            // ranges.
            if (timer >= frequency)
            {
                magnitude = magnitudeRange.RandomRange();
                frequency = frequencyRange.RandomRange();
                timer = 0;
                
                var dots = dotsConnector.Dots;
                // Pushes along the last dot's current horizontal direction; Mathf.Sign gives 1 for
                // zero, so a still flag is pushed right.
                var dir = Mathf.Sign(dots[^1].GetVelocityDirection().x);
                solver.ApplyAccelerationToAllDots(Vector3.right * (dir * magnitude));
            }
        }

        private void SetTextureTilling()
        {
            propertyBlock = new MaterialPropertyBlock();
            // Sections (4, 2) give (1.25, 1.5) times (1, -1), which is (1.25, -1.5); the negative
            // y flips the texture vertically.
            var tilling = (Vector2.one + Vector2.one / meshGenerator.Sections) * new Vector2(1, -1);
            // _MainTex_ST holds tiling in xy and offset in zw; the property block sets it for this
            // renderer without changing the shared material.
            propertyBlock.SetVector(MainTex, new Vector4(tilling.x, tilling.y, 1, 1));
            meshRenderer.SetPropertyBlock(propertyBlock);
        }

        private void OnDrawGizmosSelected()
        {
            // Gizmos can run before Start, so the mesh is built on demand.
            if (meshGenerator?.Vertices == null) RegenerateMesh();
            for (int i = 0; i < meshGenerator.Vertices.Length; i++)
            {
                var vertice = meshGenerator.Vertices[i];

                if (dotsConnector?.Dots != null)
                {
                    //draw connections
                    foreach (var connection in dotsConnector.Dots[i].connections)
                    {
                        var dot = connection.Other(dotsConnector.Dots[i]);
                        Gizmos.color = Color.yellow;
                        Gizmos.DrawLine(dotsConnector.Dots[i].position, dot.position);
                    }

                    // Locked dots are red and free dots green; without dots, the previous gizmo
                    // color stays.
                    Gizmos.color = dotsConnector.Dots[i].locked ? Color.red : Color.green;
                }

                Gizmos.DrawSphere(transform.position + vertice, 0.05f);
            }
        }
    }
}
