/*
 * A recorded gun angle with its round time. Applying it sets that angle on a clone, which must be
 * a JuggernautCloneController or the cast throws.
 */
using UnityEngine;
using System;
[Serializable]

public class JuggernautGunRotationRecord : UnitRecord
{

    private float rotation;
    public JuggernautGunRotationRecord(float time, float rotation) : base(time)
    {
        this.rotation = rotation;
    }

    public override void applyRecord(CloneController clone)
    {

        ((JuggernautCloneController)clone).setJuggernautGunRotation(rotation);
    }
}
