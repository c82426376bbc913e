// Stand-in for the Unity engine: rigid bodies moved by velocity, force and drag, and sphere
// colliders; no gravity and no collision response.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        Vector3 m_Force;
        Vector3 m_Move;
        bool m_HasMove;
        bool m_Sleeping;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set
            {
                m_Velocity = value;
                m_Sleeping = false;
            }
        }

        public void AddForce(Vector3 force)
        {
            m_Force += force;
            m_Sleeping = false;
        }

        /// <summary>
        /// Takes effect at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            m_Move = position;
            m_HasMove = true;
        }

        public void Sleep()
        {
            m_Velocity = Vector3.zero;
            m_Sleeping = true;
        }

        internal void Step(float dt)
        {
            if (m_HasMove)
                transform.position = m_Move;
            m_HasMove = false;
            if (!isKinematic && !m_Sleeping)
            {
                // Gravity is never added, unlike Unity, where a body with useGravity, which is on
                // by default, also falls.
                m_Velocity = (m_Velocity + m_Force * (dt / mass)) * (1f / (1f + drag * dt));
                transform.position += m_Velocity * dt;
            }
            m_Force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        internal bool Moving
        {
            get
            {
                Rigidbody body = GetComponent<Rigidbody>();
                return body != null && !body.isKinematic;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }
}
