// Stands in for UnityEngine.Rigidbody2D: a body that the stand-in's Physics2D step moves.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        // Serialized under the names Unity's scene files use.
        [SerializeField] private RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        [SerializeField] private bool m_Simulated = true;
        [SerializeField] private float m_Mass = 1f;
        [SerializeField] private float m_LinearDrag = 0f;
        [SerializeField] private float m_GravityScale = 1f;

        [NonSerialized] private Vector2 linearVelocity;
        [NonSerialized] private Vector2 appliedForce;

        public RigidbodyType2D bodyType
        {
            get { return m_BodyType; }
            set
            {
                m_BodyType = value;
                if (value == RigidbodyType2D.Static)
                    linearVelocity = Vector2.zero;
                if (value != RigidbodyType2D.Dynamic)
                    appliedForce = Vector2.zero;
            }
        }

        public bool isKinematic
        {
            get { return m_BodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public bool simulated
        {
            get { return m_Simulated; }
            set { m_Simulated = value; }
        }

        public Vector2 velocity
        {
            get { return m_BodyType == RigidbodyType2D.Static ? Vector2.zero : linearVelocity; }
            set
            {
                if (m_BodyType != RigidbodyType2D.Static)
                    linearVelocity = value;
            }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Math.Max(value, 0.0001f); }
        }

        public float drag
        {
            get { return m_LinearDrag; }
            set { m_LinearDrag = Math.Max(value, 0f); }
        }

        // Forces act on dynamic bodies only: a force over the next step, an impulse at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
                return;
            if (mode == ForceMode2D.Impulse)
                linearVelocity = linearVelocity + force * (1f / inverseMassDivisor());
            else
                appliedForce = appliedForce + force;
        }

        internal bool isDynamic => m_BodyType == RigidbodyType2D.Dynamic;

        internal float inverseMass => isDynamic ? 1f / inverseMassDivisor() : 0f;

        private float inverseMassDivisor() => Math.Max(m_Mass, 0.0001f);

        // One step: gravity and forces change a dynamic body's velocity (with drag), then any
        // moving body goes along its velocity.
        internal void integrate(float dt)
        {
            if (m_BodyType == RigidbodyType2D.Static)
                return;
            if (m_BodyType == RigidbodyType2D.Dynamic)
            {
                Vector2 acceleration = Physics2D.gravity * m_GravityScale + appliedForce * (1f / inverseMassDivisor());
                linearVelocity = (linearVelocity + acceleration * dt) * (1f / (1f + dt * m_LinearDrag));
                appliedForce = Vector2.zero;
            }
            moveBy(linearVelocity * dt);
        }

        internal void moveBy(Vector2 delta)
        {
            if (delta.x == 0f && delta.y == 0f)
                return;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + delta.x, p.y + delta.y, p.z);
        }
    }
}
