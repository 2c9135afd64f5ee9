// Stands in for the UI members of UnityEngine.RectTransform that the core's half leaves out: the edge offsets.
namespace UnityEngine
{
    public partial class RectTransform
    {
        // Lower-left corner relative to the anchors.
        public Vector2 offsetMin
        {
            get
            {
                return new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y);
            }
            set
            {
                Vector2 current = offsetMin;
                Vector2 offset = new Vector2(value.x - current.x, value.y - current.y);
                sizeDelta = new Vector2(sizeDelta.x - offset.x, sizeDelta.y - offset.y);
                anchoredPosition = new Vector2(anchoredPosition.x + offset.x * (1f - pivot.x), anchoredPosition.y + offset.y * (1f - pivot.y));
            }
        }

        // Upper-right corner relative to the anchors.
        public Vector2 offsetMax
        {
            get
            {
                return new Vector2(anchoredPosition.x + sizeDelta.x * (1f - pivot.x), anchoredPosition.y + sizeDelta.y * (1f - pivot.y));
            }
            set
            {
                Vector2 current = offsetMax;
                Vector2 offset = new Vector2(value.x - current.x, value.y - current.y);
                sizeDelta = new Vector2(sizeDelta.x + offset.x, sizeDelta.y + offset.y);
                anchoredPosition = new Vector2(anchoredPosition.x + offset.x * pivot.x, anchoredPosition.y + offset.y * pivot.y);
            }
        }
    }
}
