// Stand-in for Unity's UnityEngine API, written for this project: a 2D texture is a holder of
// pixels that are set and read back; Apply uploads nothing.
namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4 }

    public enum FilterMode { Point = 0, Bilinear = 1 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }

        public Color GetPixel(int x, int y) => pixels[y * width + x];

        /// <summary>Fills the block of blockWidth by blockHeight pixels from (x, y), row by row from the bottom.</summary>
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int row = 0; row < blockHeight; row++)
                for (int column = 0; column < blockWidth; column++)
                    pixels[(y + row) * width + x + column] = colors[row * blockWidth + column];
        }

        public void Apply() { }
    }
}
