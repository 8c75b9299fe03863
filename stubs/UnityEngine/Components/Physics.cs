// Stand-in for the Unity engine: colliders, the character controller and the rigidbody; no physics runs, they keep their state.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_size = Vector3.one;
        public Vector3 size { get { return m_size; } set { m_size = value; } }
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves the object by motion; nothing blocks it here.</summary>
        public void Move(Vector3 motion) { transform.position = transform.position + motion; }
    }

    public class Rigidbody : Component
    {
        [SerializeField] bool m_useGravity = true;
        Vector3 m_force;
        Vector3 m_torque;

        public bool useGravity { get { return m_useGravity; } set { m_useGravity = value; } }
        public void AddForce(Vector3 force) { m_force = m_force + force; }
        public void AddTorque(Vector3 torque) { m_torque = m_torque + torque; }
    }
}
