/*
 * On the owning side only, creates the unit's on-screen controls, hands them to mUiManager for
 * placement, and points them at this unit's object.
 */
using UnityEngine;

public class mUnitUiSpawner : mNetworkBehaviour
{
    [SerializeField]
    private GameObject uiPrefab;

    private void Start()
    {
        if (hasAuthority())
        {
            GameObject ui = Instantiate<GameObject>(uiPrefab);
            mUiManager.instance.addUnitControlUI(ui.GetComponent<RectTransform>());
            ui.GetComponent<UnitUIManager>().setPlayerObject(gameObject);
        }
    }

    /// <summary>
    /// This component handles no network messages.
    /// </summary>
    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
    }
}
