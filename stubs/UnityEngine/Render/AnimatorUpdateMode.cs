// Stands in for UnityEngine.AnimatorUpdateMode: whether an Animator's clips run on scaled or unscaled time.
namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }
}
