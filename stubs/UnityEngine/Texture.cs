// Stand-ins for the engine's textures: pixel buffers with real PNG encoding; a render texture holds
// the colour the camera cleared it to.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private readonly Color32[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Unity copies the active render target's pixels here; this stub fills the area with
            // the clear colour of RenderTexture.active, or opaque black when none is set.
            Color32 fill = RenderTexture.active != null ? (Color32)RenderTexture.active.fill : new Color32(0, 0, 0, 255);
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height)
                        pixels[(destY + y) * width + destX + x] = fill;
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            return Png.Encode(width, height, pixels);
        }
    }

    public class RenderTexture : Texture
    {
        internal Color fill;

        private RenderTexture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return GetTemporary(width, height, depthBuffer, RenderTextureFormat.ARGB32);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            // Depth and format are ignored and a new texture is made on each call, whereas Unity
            // reuses temporary textures from a pool.
            return new RenderTexture(width, height);
        }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        internal Texture2D texture { get; private set; }
        internal Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }
    public enum RenderTextureFormat { ARGB32 = 0 }
}
