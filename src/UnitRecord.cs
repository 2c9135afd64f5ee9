/*
 * Base for a recorded event. Its round time decides when replay applies it, and subclasses define
 * how it is applied.
 */
using UnityEngine;
using System;

[Serializable]
public abstract class UnitRecord {
    private float time;

    public abstract void applyRecord(CloneController clone);

    protected UnitRecord(float time) {
        this.time = time;
    }

    public float getTime() {
        return time;
    }
}
