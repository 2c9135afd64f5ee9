/*
 * Binds a 0 to 1 slider to mSfxManager's volume. It starts at the stored value, and each change is
 * passed to setVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SfxVolumeSliderController : MonoBehaviour {
	private void Start () {
		Slider s = GetComponent<Slider>();
		s.maxValue = 1f;
		s.minValue = 0f;
		s.value = Singleton<mSfxManager>.Instance.getVolume();
		s.onValueChanged.AddListener(volumeChanged);
	}

	private void volumeChanged(float volume){
		Singleton<mSfxManager>.Instance.setVolume(volume);
	}
}
