// Stands in for UnityEngine.Canvas: the camera a UI canvas is shown through (nothing is drawn).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        [SerializeField] private Camera m_Camera;

        public Camera worldCamera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }
    }
}
