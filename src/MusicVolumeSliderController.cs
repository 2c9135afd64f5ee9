/*
 * Binds a 0 to 1 slider to mMusicManager's volume. It starts at the stored value, and each change
 * is passed to setVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicVolumeSliderController : MonoBehaviour {
	private void Start () {
		Slider s = GetComponent<Slider>();
		s.maxValue = 1f;
		s.minValue = 0f;
		s.value = Singleton<mMusicManager>.Instance.getVolume();
		s.onValueChanged.AddListener(volumeChanged);
	}

	private void volumeChanged(float volume){
		Singleton<mMusicManager>.Instance.setVolume(volume);
	}
}
