// Stand-ins for the engine's renderers: nothing is drawn; the state the scripts read back is kept.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return _material ?? (_material = new Material(string.Empty)); }
            set { _material = value; }
        }

        // Without meshes, the renderer's box is the object's unit box in the world.
        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        private readonly System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();

        /// <summary>
        /// The contents string is ignored and a blank Shader is made, unlike Unity, which builds
        /// the material from that shader source.
        /// </summary>
        public Material(string contents)
        {
            shader = new Shader();
        }

        public Shader shader { get; }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
        public int passCount { get { return 1; } }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        /// <summary>
        /// Any pass index succeeds, and passCount is fixed at 1, whatever the shader.
        /// </summary>
        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public class Shader : Object { }
}
