/*
 * Moves this panel's world position to a fixed far-off point at start.
 */
using UnityEngine;

public class mShopItemsPanelController : MonoBehaviour
{
    private void Start()
    {
        GetComponent<RectTransform>().position = new Vector3(0, -9999, 0);
    }
}
