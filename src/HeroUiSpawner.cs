/*
 * Creates a control UI from a prefab, adds it to the base UI and binds this object as its player.
 */
using UnityEngine;

public class HeroUiSpawner : MonoBehaviour {

	public void spawnUi(GameObject uiPrefab, bool canAim, bool cooldown)
    {
		GameObject ui = Instantiate(uiPrefab);
		BaseUiManager.instance.addUnitControlUI(ui.GetComponent<RectTransform>());
		ui.GetComponent<HeroUIManager>().setPlayerObject(gameObject , canAim, cooldown);
    }
	
	
}
