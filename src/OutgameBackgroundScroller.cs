/*
 * Each frame sets x to speed * target x / 1280, so 0.5 and 640 give 0.25, and forces z to 0.
 */
using UnityEngine;

public class OutgameBackgroundScroller : MonoBehaviour
{

    public float speed;
    public RectTransform target;

    void LateUpdate()
    {
        transform.position = new Vector3(speed * target.position.x / 1280, transform.position.y, 0);
    }

}
