/*
 * Plays a voice line for this unit's voice type, at a fixed volume, when the unit appears, dies or
 * starts a jump. VoiceClip picks the clip and may return none while its shared interval has not
 * yet passed.
 */
using UnityEngine;

public class UnitVoiceController : MonoBehaviour, Dieable, Jumpable {
    
	private const float VOLUME = .15f;

	[SerializeField]
	private UnitVoiceType type;
	
	void Start () {
        Singleton<mSfxManager>.Instance.playClip(
			Singleton<VoiceClip>.Instance.getVoiceClip(
				type, 
				UnitVoiceStage.RESSURECTION), 
			VOLUME);
	}
	
	public void onDie() {
		Singleton<mSfxManager>.Instance.playClip(
			Singleton<VoiceClip>.Instance.getVoiceClip(
				type, 
				UnitVoiceStage.DEATH), 
			VOLUME);
	}
	
	public void onDieFinal() {
		
	}

	public void jumpUp(bool on) {
		if (on) {
			Singleton<mSfxManager>.Instance.playClip(
				Singleton<VoiceClip>.Instance.getVoiceClip(
					type, 
					UnitVoiceStage.JUMP),
				VOLUME);	
		}
	}
}
