// Stand-in for the Unity engine: the old screen-space GUI elements; they keep their rectangle and colour and draw nothing.
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
        internal virtual Rect ScreenRect() { return new Rect(0f, 0f, 0f, 0f); }

        public bool HitTest(Vector3 screenPosition)
        {
            Rect r = ScreenRect();
            return screenPosition.x >= r.x && screenPosition.x < r.x + r.width && screenPosition.y >= r.y && screenPosition.y < r.y + r.height;
        }
    }

    public class GUITexture : GUIElement
    {
        [SerializeField] Color m_color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        [SerializeField] Texture m_texture;
        [SerializeField] Rect m_pixelInset;

        public Color color { get { return m_color; } set { m_color = value; } }
        public Texture texture { get { return m_texture; } set { m_texture = value; } }
        public Rect pixelInset { get { return m_pixelInset; } set { m_pixelInset = value; } }

        /// <summary>The inset placed at the object's position, which is in screen fractions.</summary>
        internal override Rect ScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + m_pixelInset.x, p.y * Screen.height + m_pixelInset.y, m_pixelInset.width, m_pixelInset.height);
        }
    }
}
