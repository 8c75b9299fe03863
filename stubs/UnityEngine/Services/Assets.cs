// Stand-in for the Unity engine: the asset types (materials, shaders, meshes, textures, fonts, asset bundles); they hold data and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();
        readonly Shader m_shader;
        Color m_color = Color.white;

        internal Material() { m_shader = new Shader { name = "Diffuse" }; }
        public Material(Material source)
        {
            m_shader = source.m_shader;
            m_color = source.m_color;
            m_floats = new Dictionary<string, float>(source.m_floats);
            m_vectors = new Dictionary<string, Vector4>(source.m_vectors);
            name = source.name;
        }

        public Shader shader { get { return m_shader; } }
        public Color color { get { return m_color; } set { m_color = value; } }
        public float GetFloat(string name) { return m_floats.TryGetValue(name, out float value) ? value : 0f; }
        public void SetFloat(string name, float value) { m_floats[name] = value; }
        public void SetVector(string name, Vector4 vector) { m_vectors[name] = vector; }
        /// <summary>
        /// Always reports success and binds nothing; Unity's SetPass returns false when the pass
        /// cannot be used.
        /// </summary>
        public bool SetPass(int pass) { return true; }
    }

    public class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        int[] m_triangles = new int[0];
        public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); } }
    }

    public enum TextureFormat { ARGB32 = 5 }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;
        protected Texture() { }
        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    public class Texture2D : Texture
    {
        readonly Color[] m_pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = width;
            m_height = height;
            m_pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < m_width && y >= 0 && y < m_height) m_pixels[y * m_width + x] = color;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_pixels.Length) throw new ArgumentException("SetPixels needs width * height colours.");
            colors.CopyTo(m_pixels, 0);
        }
        public void Apply() { }
    }

    public struct CharacterInfo
    {
        public float width;
    }

    /// <summary>No glyphs are rendered here: a character is as wide as the font size, half that for narrow (non-CJK) ones.</summary>
    public class Font : Object
    {
        /// <summary>
        /// Always returns true, e.g. 'A' at size 20 is 10 wide; Unity's returns false when the
        /// character is not in the font's texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { width = ch >= '\u2E80' ? size : size * 0.5f };
            return true;
        }
    }

    /// <summary>A bundle read from a local file: its assets are blank placeholders named after them, as Resources.Load gives.</summary>
    public class AssetBundle : Object
    {
        /// <summary>
        /// Any other type, such as Texture2D or Material, gives null here, where Unity would load
        /// that asset from the bundle.
        /// </summary>
        public Object Load(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return EngineLoop.Prefab(name);
            if (typeof(Component).IsAssignableFrom(type)) return EngineLoop.Prefab(name, type).GetComponent(type);
            return null;
        }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
