using UnityEngine;
using System.Collections;

/// <summary>
/// Next stage of the Juggernaut if the player destroys the vehicle
/// The Juggernaut starts walking on it's own.
/// </summary>
public class ContraptionDriverlessStage : BossStage {

	/// <summary>
	/// Unique instance.
	/// </summary>
	public static ContraptionDriverlessStage instance;

	// starting starting with self. No special preparations needed.
	public override void startStage() {
		instance = this;

		animator.SetBool("driver", false);
	}

	// Stops the stage
	protected override void stopStage() {
		base.stopStage();
	}

	/// <summary>
	/// Called by Lucy when she gets in the driver's position
	/// </summary>
	public void driverEntered(bool playSound = true) {
		StartCoroutine(startJuggernautRoutine(playSound));
	}

	/// <summary>
	/// Starts juggernaut after Lucy gets in
	/// </summary>
	/// <returns>The juggernaut routine.</returns>
	private IEnumerator startJuggernautRoutine(bool playSound) {
		// animator will play animation of driver
		animator.SetBool("driver", true);

		// play voice clip
		if (playSound)
			Singleton<mSfxManager>.Instance.playClip(Singleton<VoiceClip>.Instance.getVoiceClip(UnitVoiceType.JUGGERNAUT, UnitVoiceStage.RESSURECTION), 0.05f);

		// pause
		yield return new WaitForSeconds(2f);

		stopStage();
	}
}
