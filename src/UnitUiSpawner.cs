/*
 * On Awake, creates this unit's control UI from a prefab, hands its RectTransform to
 * BaseUiManager, and binds it to this object through setPlayerObject.
 */
using UnityEngine;

public class UnitUiSpawner : MonoBehaviour {
	[SerializeField] private GameObject uiPrefab;

	private void Awake() {
		GameObject ui = Instantiate(uiPrefab);
		BaseUiManager.instance.addUnitControlUI(ui.GetComponent<RectTransform>());
		ui.GetComponent<UnitUIManager>().setPlayerObject(gameObject);
	}

}
