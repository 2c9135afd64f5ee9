// Stands in for UnityEngine.Renderer: enabled state and sorting (layer name/id, order) kept; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // Sorting layers by id; a name not yet seen is added, as if declared in the project's tag manager.
        private static readonly List<string> sortingLayers = new List<string> { "Default" };

        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private string m_SortingLayerName = "Default";
        [SerializeField] private int m_SortingOrder;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = string.IsNullOrEmpty(value) ? "Default" : value; }
        }

        public int sortingLayerID
        {
            get
            {
                int id = sortingLayers.IndexOf(m_SortingLayerName);
                if (id < 0)
                {
                    sortingLayers.Add(m_SortingLayerName);
                    id = sortingLayers.Count - 1;
                }
                return id;
            }
            set { m_SortingLayerName = value >= 0 && value < sortingLayers.Count ? sortingLayers[value] : "Default"; }
        }

        // Unity keeps the order in 16 bits.
        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = Mathf.Clamp(value, short.MinValue, short.MaxValue); }
        }
    }
}
