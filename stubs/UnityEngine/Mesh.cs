// Stand-in for Unity's UnityEngine API, written for this project: a mesh holds its vertex, index and
// UV arrays and computes its bounds; a mesh filter holds its mesh.
namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector3[] vertexArray = new Vector3[0];

        public Vector3[] vertices { get => (Vector3[])vertexArray.Clone(); set => vertexArray = (Vector3[])value.Clone(); }
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; private set; } = new Vector3[0];
        public Bounds bounds { get; private set; }

        public void Clear()
        {
            vertexArray = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
        }

        /// <summary>Flat meshes in the xy plane: every normal faces the camera (-z).</summary>
        public void RecalculateNormals()
        {
            normals = new Vector3[vertexArray.Length];
            for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.back;
        }

        public void RecalculateBounds()
        {
            if (vertexArray.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = vertexArray[0], max = vertexArray[0];
            foreach (Vector3 v in vertexArray)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) / 2f, max - min);
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }
}
