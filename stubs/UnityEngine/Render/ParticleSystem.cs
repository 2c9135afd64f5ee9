// Stands in for UnityEngine.ParticleSystem (emission on/off, simulated time; no particles) and its ParticleSystemRenderer.
namespace UnityEngine
{
    // Unity adds the renderer with the system.
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        [SerializeField] private bool m_EmissionEnabled = true;
        private float m_Time;

        // A view of the system's emission settings, as Unity's module struct is.
        public struct EmissionModule
        {
            private readonly ParticleSystem m_ParticleSystem;

            internal EmissionModule(ParticleSystem particleSystem)
            {
                m_ParticleSystem = particleSystem;
            }

            public bool enabled
            {
                get { return m_ParticleSystem.m_EmissionEnabled; }
                set { m_ParticleSystem.m_EmissionEnabled = value; }
            }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public float time
        {
            get { return m_Time; }
        }

        // Moves the system on by t seconds (from the start when restart is set).
        public void Simulate(float t, bool withChildren, bool restart)
        {
            if (restart) m_Time = 0f;
            m_Time += t;
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    if (child != this) child.Simulate(t, false, restart);
                }
            }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
