/*
 * Keeps this toggle and its image in step with the ads setting in mAdsManager. It polls every two
 * real-time seconds and pushes toggle changes back through changed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AdsToggleManager : MonoBehaviour {
	[SerializeField]
	private Image image;
	[SerializeField]
	private Material grayscale;
	private Toggle toggle;

	private void Awake(){
		toggle = GetComponent<Toggle>();
	}

	private void Start(){
		StartCoroutine(updateRoutine());
	}

	private IEnumerator updateRoutine(){
		while(true){
			if(toggle.isOn != Singleton<mAdsManager>.Instance.isAdsOn()){
				toggle.isOn = Singleton<mAdsManager>.Instance.isAdsOn();
				changed();
			}
			// Unscaled time keeps the poll running while timeScale is zero.
			yield return new WaitForSecondsRealtime(2f);
		}
	}

	public void changed(){
		Singleton<mAdsManager>.Instance.setAdsOn(toggle.isOn);
		// The image shows normally while ads are on and uses the grayscale material while they are
		// off.
		image.material = toggle.isOn ? null : grayscale;
	}
}
