/*
 * Can start the machine animation or beep. On flee, it turns right, runs at 5 units per second and
 * destroys itself five seconds later.
 */
using UnityEngine;

public class FredericoController : MonoBehaviour
{
	public void flee () {
		GetComponent <UnitRotator> ().setFacingRight (true, UnitRotator.rotatePriority);
		GetComponent <Animator> ().SetBool ("flee", true);
		GetComponent <Rigidbody2D> ().velocity = new Vector2 (5f, 0f);
		Invoke ("destroyFrederico", 5.0f);
	}
	
	private void destroyFrederico () {
		Destroy (gameObject);
	}
	
	public void startMachine () {
		GetComponent <Animator> ().SetTrigger ("startMachine");
	}

	public void performBeep()
	{
		Singleton<mSfxManager>.Instance.playClip (mSfxClip.BEEP, 0.3f);
	}
}
