// Stand-in for the Unity engine: LayerMask, the layer names of the game's project settings.
namespace UnityEngine
{
    public struct LayerMask
    {
        // The engine's built-in layers, then the game's own layer (first user layer).
        static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "UIObject" };

        public static int NameToLayer(string layerName) { return layerName == null ? -1 : System.Array.IndexOf(s_layers, layerName); }
    }
}
