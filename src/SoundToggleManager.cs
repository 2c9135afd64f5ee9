/*
 * Sets the toggle from mAudioManager's sound-effects setting on start and writes changes back. An
 * assigned image turns gray while effects are off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggleManager : MonoBehaviour {
	[SerializeField]
	private Image image;
	[SerializeField]
	private Material grayscale;

	private void Start () {
		GetComponent<Toggle>().isOn = Singleton<mAudioManager>.Instance.isSfxEnabled();
		if(image != null){
			image.material = GetComponent<Toggle>().isOn ? null : grayscale;
		}
	}

	public void changed(){
		Singleton<mAudioManager>.Instance.setSfxEnabled(GetComponent<Toggle>().isOn);
		if(image != null){
			image.material = GetComponent<Toggle>().isOn ? null : grayscale;
		}
	}
}
