/*
 * Sets the animator flag on impact and clears it on initialize, so a reused bullet plays its
 * impact animation again.
 */
using UnityEngine;

public class BulletImpactAnimationController : MonoBehaviour, BulletImpactListener, BulletInitializeListener {

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private string animName = "impact";

	public void impact() {
		animator.SetBool(animName, true);
	}

	public void initialize() {
		animator.SetBool(animName, false);
	}
}
