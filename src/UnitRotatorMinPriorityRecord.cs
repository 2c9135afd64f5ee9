/*
 * Replays a change to the clone rotator's minimal turn priority at the recorded time.
 */
using UnityEngine;
using System;

[Serializable]
public class UnitRotatorMinPriorityRecord : UnitRecord
{
    private short priority;

    public UnitRotatorMinPriorityRecord(float time, short priority) : base(time)
    {
        this.priority = priority;
    }

    public override void applyRecord(CloneController clone)
    {
        clone.getRotator().setMinimalTurnPriority(priority);
    }
}
