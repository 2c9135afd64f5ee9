// Stands in for UnityEngine.Animation (the legacy clip player): it only notes that it plays (nothing is animated).
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public void PlayQueued(string animation)
        {
            isPlaying = true;
        }
    }
}
