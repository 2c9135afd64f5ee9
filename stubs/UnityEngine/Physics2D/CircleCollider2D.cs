// Stands in for UnityEngine.CircleCollider2D: a circle collider.
using System;

namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal override Shape2D shape()
        {
            Vector3 s = transform.lossyScale;
            float scale = Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            // The offset here ignores rotation, unlike Unity, which rotates it with the object.
            return Shape2D.circle(worldCenter(), m_Radius * scale);
        }
    }
}
