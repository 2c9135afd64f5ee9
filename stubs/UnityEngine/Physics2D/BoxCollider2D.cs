// Stands in for UnityEngine.BoxCollider2D: an axis-aligned box collider.
using System;

namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Shape2D shape()
        {
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(m_Size.x * s.x) * 0.5f, Math.Abs(m_Size.y * s.y) * 0.5f);
            // Ignores rotation and stays axis-aligned, unlike Unity, whose box turns with the
            // transform.
            return Shape2D.box(worldCenter(), half);
        }
    }
}
