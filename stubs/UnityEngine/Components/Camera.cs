// Stand-in for the Unity engine: the Camera, with a plain fixed orthographic projection over the screen; it draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // One world unit from the camera's position spans this many half screen heights (orthographic size 1).
        const float HalfHeight = 1f;

        [SerializeField] Color m_backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        public Color backgroundColor { get { return m_backgroundColor; } set { m_backgroundColor = value; } }

        /// <summary>The first enabled live camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        static float PixelsPerUnit { get { return Screen.height * 0.5f / HalfHeight; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float k = PixelsPerUnit;
            return new Vector3(d.x * k + Screen.width * 0.5f, d.y * k + Screen.height * 0.5f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = PixelsPerUnit;
            return transform.position + new Vector3((position.x - Screen.width * 0.5f) / k, (position.y - Screen.height * 0.5f) / k, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
        }
    }
}
