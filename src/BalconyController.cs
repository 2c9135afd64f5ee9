/*
 * Once timeout seconds have passed since level load, fires the animator's out trigger once and
 * disables itself. It skips this in round 1 of a single-player game.
 */
using UnityEngine;

public class BalconyController : MonoBehaviour
{
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private float timeout;

	void FixedUpdate () {
		if (Time.timeSinceLevelLoad > timeout) {
			if(SingleplayerGameController.getInstance() == null ||
				SingleplayerGameController.getInstance().getCurrentRound() != 1)
			{
				animator.SetTrigger("out");
				enabled = false;
			}
		}
	}
}
