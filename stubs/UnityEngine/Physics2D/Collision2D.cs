// Stands in for UnityEngine.Collision2D: the argument of the OnCollision*2D messages.
namespace UnityEngine
{
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }

        // The incoming object: the other body's object, or the other collider's when it has no body.
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : (collider != null ? collider.gameObject : null);
        public Transform transform => gameObject != null ? gameObject.transform : null;
    }
}
