/*
 * Position sample taken each fixed step by the recorder and replayed by moving the clone to x, y.
 */
using UnityEngine;
using System;

[Serializable]
public class UnitPositionRecord : UnitRecord {
    private float x;
    private float y;

    public UnitPositionRecord(float time, float x, float y) : base(time) {
        this.x = x;
        this.y = y;
    }

    public override void applyRecord(CloneController clone) {
        clone.updatePosition(x, y);
    }
}
