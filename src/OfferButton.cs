/*
 * Opens the ads manager's offer wall when the button is pressed.
 */
using UnityEngine;

public class OfferButton : MonoBehaviour
{
    public void pressed()
    {
        Singleton<mAdsManager>.Instance.showOfferWall();
    }
}
