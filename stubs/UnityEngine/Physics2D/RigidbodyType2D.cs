// Stands in for UnityEngine.RigidbodyType2D: dynamic, kinematic or static body.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }
}
