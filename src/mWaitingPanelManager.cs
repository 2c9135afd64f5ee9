/*
 * Wraps the waiting panel object, and hidePanel switches the object off.
 */
using UnityEngine;

public class mWaitingPanelManager : MonoBehaviour
{

    public mWaitingPanelManager()
    {

    }

    public void hidePanel()
    {
        gameObject.SetActive(false);
    }

    public void showWaitingForOtherSelectionMessage()
    {

    }
}
