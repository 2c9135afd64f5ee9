/*
 * Each LateUpdate sets this object's y to the summed world y of the targets times speed, and its z
 * to 0; e.g. targets at 2 and 4 with speed 0.5 give y 3, and no targets give 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBackgroundController : MonoBehaviour
{
    [SerializeField] private RectTransform[] targets;
    [SerializeField] private float speed = 0.5f;

    void LateUpdate()
    {
        float sum = 0.0f;
        foreach (var rectTransform in targets)
        {
            sum += rectTransform.position.y;
        }

        transform.position = new Vector3(transform.position.x, sum * speed, 0.0f);
    }
}
