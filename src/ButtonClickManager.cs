/*
 * Plays the shared click sound for a Button or Toggle on the same object. The last-click time is
 * static, so any click within 0.15 real seconds of the previous sound is silent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickManager : MonoBehaviour {
	private static float lastClickTime = 0;

	private void Start () {
		if(GetComponent<Button>()){
			GetComponent<Button>().onClick.AddListener(clicked);
		}
		if(GetComponent<Toggle>()){
			GetComponent<Toggle>().onValueChanged.AddListener(clicked);
		}
	}

	public void clicked(){
		if(lastClickTime + 0.15f > Time.unscaledTime){
			return;
		}
		lastClickTime = Time.unscaledTime;
		Singleton<mSfxManager>.Instance.playButtonClick();
	}

	public void clicked(bool dummy){
		clicked();
	}
}
