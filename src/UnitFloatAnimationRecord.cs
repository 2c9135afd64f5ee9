/*
 * Records a float animation value under a short id and replays it on the clone. AIMING sets
 * aimingAngle, PROPULSION sets propulsion, and other ids do nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class UnitFloatAnimationRecord : UnitRecord {
	public const short AIMING = 2;
	public const short PROPULSION = 3;

	private short animation;
    private float value;

    public UnitFloatAnimationRecord(float time, short animation, float value) : base(time) {
        this.animation = animation;
        this.value = value;
    }

    public override void applyRecord(CloneController clone) {
        switch(animation) {
            case AIMING:
                clone.setAnimFloat("aimingAngle", value);
                break;
			case PROPULSION:
				clone.setAnimFloat("propulsion", value);
				break;
        }
    }
}
