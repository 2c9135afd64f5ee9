/*
 * Shows a dialog with the number of stars still needed, hides it, and forwards an unlock-all
 * purchase request to the scene navigator.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionLockedDialogController : MonoBehaviour {
    [SerializeField]
    private Text starsLeft;
    
    public void show(int starsLeft) {
        gameObject.SetActive(true);

        this.starsLeft.text = "" + starsLeft;
    }
    public void hide() {
        gameObject.SetActive(false);
    }
    public void unlockAll() {
        SceneNavigator.Instance.purchaseUnlockMissions();
    }
}
