// Stand-in for the Unity engine: the NavMeshAgent, which walks its object straight to the destination (no navigation mesh here).
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        /// <summary>
        /// Unity's default agent speed, fixed here and reached at once, while Unity's agent has a
        /// settable speed and accelerates toward it.
        /// </summary>
        const float Speed = 3.5f;
        const float StoppingDistance = 0.01f;

        Vector3 m_destination;
        bool m_hasDestination;
        Vector3 m_velocity;

        public Vector3 destination
        {
            get { return m_hasDestination ? m_destination : transform.position; }
            set { m_destination = value; m_hasDestination = true; }
        }
        public Vector3 velocity { get { return m_velocity; } }

        void Update()
        {
            m_velocity = Vector3.zero;
            if (!m_hasDestination || Time.deltaTime <= 0f) return;
            Vector3 to = m_destination - transform.position;
            float distance = to.magnitude;
            if (distance <= StoppingDistance) { m_hasDestination = false; return; }
            float step = Mathf.Min(Speed * Time.deltaTime, distance);
            transform.position = transform.position + to * (step / distance);
            m_velocity = to * (Speed / distance);
        }
    }
}
