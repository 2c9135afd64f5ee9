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
        // (An exit message may name a collider destroyed since the last step: its object is still given.)
        public GameObject gameObject => rigidbody is object ? rigidbody.gameObject : (collider is object ? collider.gameObject : null);
        public Transform transform => gameObject is object ? gameObject.transform : null;
    }
}
