/*
 * Builds one physics dot per vertex of an already generated mesh, links each dot to its grid
 * neighbours, and gives the dots to a Verlet solver. The mesh's Vertices must already exist, so
 * UpdateMesh has to run before this constructor. The Dots array and the solver's list hold the
 * same Dot objects, which is how UpdateDots reads the solver's results and copies them back into
 * the mesh.
 */
using UnityEngine;

namespace Eltato.Effects.Simulation
{
    public class MeshDotsConnector
    {
        public Dot[] Dots { get; }

        private readonly MeshGenerator meshGenerator;

        public MeshDotsConnector(MeshGenerator generator, VerletSolver solver, Vector3 position)
        {
            meshGenerator = generator;
            Dots = new Dot[meshGenerator.Vertices.Length];
            for (int i = 0; i < meshGenerator.Vertices.Length; i++)
            {
                Vector3 p = meshGenerator.Vertices[i];
                // Indices up to Sections.x cover exactly the first row, since a row holds
                // Sections.x + 1 vertices. With 2 sections, dots 0, 1 and 2 are created locked.
                var dot = new Dot(position + p, i <= meshGenerator.Sections.x);
                Dots[i] = dot;
            }

            ConnectDots();
            solver.SetDots(Dots);
        }

        public void UpdateDots(Vector3 position)
        {
            for (int i = 0; i < Dots.Length; i++)
            {
                var dot = Dots[i];
                // Turns world positions back into vertex offsets relative to the given position,
                // reversing the constructor's position + p.
                meshGenerator.Vertices[i] = dot.position - position;
            }

            meshGenerator.UpdateVertices();
        }

        private void ConnectDots()
        {
            for (int y = 0; y <= meshGenerator.Sections.y; y++)
            {
                for (int x = 0; x <= meshGenerator.Sections.x; x++)
                {
                    int index = meshGenerator.GetFlatIndex(x, y);
                    TryConnect(index, x, y);
                }
            }
        }

        private void TryConnect(int index, int x, int y)
        {
            int right = meshGenerator.GetFlatIndex(x + 1, y);
            int left = meshGenerator.GetFlatIndex(x - 1, y);
            int bottom = meshGenerator.GetFlatIndex(x, y - 1);
            int top = meshGenerator.GetFlatIndex(x, y + 1);
            // Every dot looks in all four directions, so each neighbour pair is connected twice,
            // once from each side. These bounds checks keep GetFlatIndex's out-of-range fallback
            // of 0 from being used.
            if (x + 1 <= meshGenerator.Sections.x)
                Dots[index].Connect(Dots[right]);
            if (x - 1 >= 0)
                Dots[index].Connect(Dots[left]);
            if (y + 1 <= meshGenerator.Sections.y)
                Dots[index].Connect(Dots[top]);
            if (y - 1 >= 0)
                Dots[index].Connect(Dots[bottom]);
        }
    }
}
