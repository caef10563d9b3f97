/*
 * Builds and refreshes a flat grid mesh of (horizontal + 1) × (vertical + 1) vertices that hangs
 * downward from a top row centred on the origin. UpdateMesh allocates the vertex, UV and triangle
 * arrays and must run first. After that, callers edit the exposed Vertices array in place and call
 * UpdateVertices to push it back to the mesh. GetFlatIndex gives the row-major index that both
 * steps use.
 */
using System;
using UnityEngine;

namespace Eltato.Effects.Simulation
{
    [Serializable]
    public class MeshGenerator
    {
        [SerializeField, Range(1, 10)] private int verticalSections = 3;
        [SerializeField, Range(1, 10)] private int horizontalSections = 2;
        [SerializeField] private float thickness = 0.5f;
        [SerializeField] private float length = 2f;
        private Vector3[] meshVertices;
        private Vector2[] meshUV;
        private int[] meshTriangles;
        private Mesh mesh;

        public Vector3[] Vertices => meshVertices;
        public int[] Triangles => meshTriangles;
        public Mesh Mesh => mesh;

        public Vector2 Sections => new Vector2(horizontalSections, verticalSections);

        /// <summary>
        /// Shifts the first column left by half the grid width so the row is centred. For example,
        /// 2 sections and thickness 0.5 give QuadSize.x = 0.5 / 3 ≈ 0.167, so the columns sit at x
        /// = -0.167, 0 and 0.167.
        /// </summary>
        public Vector3 TopLeft => Vector3.left * (horizontalSections * QuadSize.x) / 2;

        public Vector2 QuadSize => new Vector2(thickness / VerticesLength.x, length / VerticesLength.y);

        public Vector2Int VerticesLength => new Vector2Int(horizontalSections + 1, verticalSections + 1);

        public Mesh UpdateMesh()
        {
            if (mesh == null)
                mesh = new Mesh { name = "Flag Quad" };
            
            // Clearing first stops the old triangles from pointing past the end of a smaller new
            // vertex array when the section counts shrink.
            mesh.Clear();
            
            this.meshVertices = new Vector3[VerticesLength.x * VerticesLength.y];
            this.meshTriangles = new int[(VerticesLength.x - 1) * (VerticesLength.y - 1) * 6];
            this.meshUV = new Vector2[VerticesLength.x * VerticesLength.y];

            for (int t = 0, i = 0, row = 0; row < VerticesLength.y; row++)
            {
                for (int col = 0; col < VerticesLength.x; col++, t++)
                {
                    meshVertices[t] = TopLeft + new Vector3(col * QuadSize.x, -row * QuadSize.y);
                    // Vector2Int converts to Vector2, so the division works per axis. With 3
                    // columns, u takes the values 0, 1/3 and 2/3.
                    meshUV[t] = new Vector2(col, row) / VerticesLength;

                    // Only vertices that have both a right and a lower neighbour start a quad.
                    // With W = VerticesLength.x, the quad t, t+1, t+W, t+W+1 is split into two
                    // triangles.
                    if (col < VerticesLength.x - 1 && row < VerticesLength.y - 1)
                    {
                        AddTriangle(ref i, t, t + VerticesLength.x + 1, t + VerticesLength.x);
                        AddTriangle(ref i, t + VerticesLength.x + 1, t ,t + 1);
                    }
                }
            }

            mesh.vertices = meshVertices;
            mesh.triangles = meshTriangles;
            mesh.uv = meshUV;
            RecalculateMesh();
            
            return mesh;
        }

        public void UpdateVertices()
        {
            mesh.vertices = meshVertices;
            RecalculateMesh();
        }

        public int GetFlatIndex(int x, int y)
        {
            // Coordinates outside the range return index 0 instead of throwing.
            if (x < 0 || x > VerticesLength.x || y < 0 || y > VerticesLength.y)
                return 0;
            return y * VerticesLength.x + x;
        }

        private void RecalculateMesh()
        {
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }

        private void AddTriangle(ref int index, int a, int b, int c)
        {
            meshTriangles[index] = a;
            meshTriangles[index + 1] = b;
            meshTriangles[index + 2] = c;
            index += 3;
        }
    }
}
