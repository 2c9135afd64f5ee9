/*
 * On start the player unit becomes the camera's follow target and reports its unit id. As a
 * Dieable it reacts to newHealthCounter's death in two stages: first it plays the death animation,
 * records it and hides the controls. Two seconds later it freezes its body, ends the recording and
 * tells the game controller.
 */
using UnityEngine;

public class PlayerCharacter : MonoBehaviour, Dieable {

	[SerializeField]
	private int unitId;
	
	protected Animator animator;

	protected UnitRecorder recorder;

	protected virtual void Awake() {
		animator = GetComponent<Animator>();
		recorder = GetComponent<UnitRecorder>();
	}

	protected virtual void Start() {
		CameraController.instance.setFollowTarget(transform);

		Singleton<GlobalCallbacksManager>.Instance.singleplayerCloneCreated(unitId);
	}

	public virtual void onDie() {
		animator.SetBool("dead", true);
		recorder.recordBoolAnimation((int) CachableFunctionCallbackType.DIE, true);
		gameObject.layer = 22;
		BaseUiManager.instance.showUnitControl(false);
	}

	public virtual void onDieFinal() {
		GetComponent<Collider2D>().enabled = false;
		GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
		recorder.endOfRecord();
		newGameController.instance.playerDied();
	}

	public int getUnitId() {
		return unitId;
	}
}
