/*
 * Records a bool animation change under a short id and replays it by setting the matching animator
 * parameter on the clone. Ids without a case are ignored.
 */
using UnityEngine;
using System;

[Serializable]
public class UnitBoolAnimationRecord : UnitRecord {

	public const short DEAD = 0;
	public const short RUNNING = 1;
	public const short JUMPING = 2;
	public const short SHOOTING = 3;
    public const short SHOOTINGTWO = 4;
    public const short ONGROUND = 5;

	private short animation;
    private bool on;
    public UnitBoolAnimationRecord(float time, short animation, bool on) : base(time) {
        this.animation = animation;
        this.on = on;
    }

    public override void applyRecord(CloneController clone) {
        switch(animation) {
            case RUNNING:
                clone.setAnimBool("running", on);
                break;
            case JUMPING:
                clone.setAnimBool("jumping", on);
                break;
            case SHOOTING:
                clone.setAnimBool("shooting", on);
                break;
            case DEAD:
                // Dead also kills the clone, whatever the value of on.
                clone.setAnimBool("dead", on);
                clone.die();
                break;
            case SHOOTINGTWO:
                clone.setAnimBool("shooting2", on);
                break;
            case ONGROUND:
                clone.setAnimBool("onground", on);
                break;
        }
    }
}
