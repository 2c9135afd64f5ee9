/*
 * Replays an animator trigger on the clone. Only SHOOTING (3) fires "shooting", and other ids are
 * ignored.
 */
using UnityEngine;
using System;

[Serializable]
public class UnitTriggerAnimationRecord : UnitRecord {
	public const short SHOOTING = 3;

	private short animation;
    public UnitTriggerAnimationRecord(float time, short animation) : base(time) {
        this.animation = animation;
    }

    public override void applyRecord(CloneController clone) {
		switch(animation) {
			case SHOOTING:
				clone.setAnimTrigger("shooting");
				break;
		}
    }
}
