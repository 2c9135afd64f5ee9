/*
 * Slides this element between minX and maxX by screen aspect ratio each frame. On 16:9, (1.78 − 1)
 * × 1.4 ≈ 1.09, which Mathf.Lerp clamps to maxX; portrait screens clamp to minX.
 */
using UnityEngine;

public class mLobbySideSoldierPositionController : MonoBehaviour {
    
    [SerializeField]
    private float minX, maxX;

    private RectTransform rekt;

    private void Awake() {
        rekt = GetComponent<RectTransform>();
    }

    void Update() {
        float value = (float)Screen.width / (float)Screen.height;
        value -= 1;
        if (value < 0) value = 0;
        value *= 1.4f;
        rekt.anchoredPosition = new Vector2(Mathf.Lerp(minX, maxX, value), rekt.anchoredPosition.y);
    }
}
