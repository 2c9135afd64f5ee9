/*
 * Replays a facing change on the clone's rotator with its turn priority, which is 1 unless given.
 */
using UnityEngine;
using System;

[Serializable]
public class UnitRotatorRecord : UnitRecord {
	private bool facingRight;
    private short priority;

	public UnitRotatorRecord(float time, bool facingRight, short priority = 1) : base(time) {
		this.facingRight = facingRight;
        this.priority = priority;
	}

	public override void applyRecord(CloneController clone) {
        clone.getRotator().setFacingRight(facingRight, priority);
	}
}
