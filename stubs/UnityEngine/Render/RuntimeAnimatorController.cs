// Stands in for UnityEngine.RuntimeAnimatorController: a blank, named placeholder for an animator controller asset.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController()
        {
        }
    }
}
