// Stand-in for the Unity engine: renderers and the mesh filter; they hold materials and meshes and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material[] m_materials = { new Material() };
        bool m_instanced;

        public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = value ?? new Material[0]; m_instanced = false; } }

        /// <summary>Reading these makes this renderer's own copies of its shared materials, once.</summary>
        public Material[] materials
        {
            get
            {
                if (!m_instanced)
                {
                    for (int i = 0; i < m_materials.Length; i++)
                        if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]);
                    m_instanced = true;
                }
                return (Material[])m_materials.Clone();
            }
        }
        public Material material { get { Material[] all = materials; return all.Length > 0 ? all[0] : null; } }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_mesh;
        public Mesh mesh { get { if (m_mesh == null) m_mesh = new Mesh(); return m_mesh; } }
    }
}
