/*
 * Each Frederico stage starts disabled until its stage begins.
 */
using UnityEngine;

public abstract class FredericoBossStage : BossStage {

	protected override void Awake() {
		base.Awake();
		enabled = false;
	}

	protected virtual void Start() {

	}
}
