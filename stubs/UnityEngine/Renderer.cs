// Stand-in for Unity's UnityEngine API, written for this project: renderers, sprites and materials
// hold their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object { }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>
        /// IDs here are 1, 2, 3 and so on, in the order names are first asked for. Unity hands out
        /// numbers of its own, so these values match only within this stub.
        /// </summary>
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();

        public void SetColor(int nameID, Color value) => colors[nameID] = value;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();

        public void SetVector(int nameID, Vector4 value) => vectors[nameID] = value;
        public Vector4 GetVector(int nameID) => vectors.TryGetValue(nameID, out Vector4 value) ? value : Vector4.zero;
    }

    public class Renderer : Component
    {
        private bool enabledValue = true;
        private MaterialPropertyBlock propertyBlock;
        private Material materialValue;

        public bool enabled { get => enabledValue; set => enabledValue = value; }
        /// <summary>As in Unity, a renderer always hands out a material of its own.</summary>
        public Material material { get => materialValue ??= new Material(); set => materialValue = value; }
        /// <summary>
        /// Here material and sharedMaterial read one field, so once a shared material is set,
        /// material hands back that same object. Unity gives the renderer a copy of its own.
        /// </summary>
        public Material sharedMaterial { get => materialValue; set => materialValue = value; }
        public bool forceRenderingOff { get; set; }

        public void SetPropertyBlock(MaterialPropertyBlock properties) => propertyBlock = properties;
        public MaterialPropertyBlock PropertyBlock => propertyBlock;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }
}
