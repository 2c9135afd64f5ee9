// Stands in for UnityEngine.Collider2D: the base of the 2D colliders the stand-in's Physics2D tests.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        // Serialized under the names Unity's scene files use.
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        // The Rigidbody2D on this object or the nearest parent that has one.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                        return body;
                    t = t.parent;
                }
                return null;
            }
        }

        // The world centre of the collider: rotation is ignored, scale applies to the offset.
        internal Vector2 worldCenter()
        {
            Vector3 p = transform.position;
            Vector3 s = transform.lossyScale;
            return new Vector2(p.x + m_Offset.x * s.x, p.y + m_Offset.y * s.y);
        }

        internal abstract Shape2D shape();
    }
}
