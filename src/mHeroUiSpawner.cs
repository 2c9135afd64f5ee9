/*
 * Creates a hero's control UI from a prefab, registers it with the UI manager and binds it to this
 * game object.
 */
using UnityEngine;

public class mHeroUiSpawner : MonoBehaviour
{

	public void spawnUi(GameObject uiPrefab, bool canAim, bool cooldown)
	{
		GameObject obj = Instantiate(uiPrefab);
		mUiManager.instance.addUnitControlUI(obj.GetComponent<RectTransform>());
		obj.GetComponent<HeroUIManager>().setPlayerObject(gameObject, canAim, cooldown);
	}
}
