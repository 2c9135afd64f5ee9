/*
 * Sets the toggle from mAudioManager's music setting on start and writes it back on change. An
 * assigned image turns gray while music is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggleManager : MonoBehaviour {
	[SerializeField]
	private Image image;
	[SerializeField]
	private Material grayscale;

	private void Start(){
		GetComponent<Toggle>().isOn = Singleton<mAudioManager>.Instance.isMusicEnabled();
		if(image != null){
			image.material = GetComponent<Toggle>().isOn ? null : grayscale;
		}
	}

	public void changed(){
		Singleton<mAudioManager>.Instance.setMusicEnabled(GetComponent<Toggle>().isOn);
		if(image != null){
			image.material = GetComponent<Toggle>().isOn ? null : grayscale;
		}
	}
}
