/*
 * Replays a use of a special ability by calling doSpecialAbility on every Speciable component on
 * the clone and its children.
 */
using UnityEngine;
using System;

[Serializable]
public class SpecialAbilityRecord : UnitRecord
{

    public SpecialAbilityRecord(float time) : base(time)
    {

    }

    public override void applyRecord(CloneController clone)
    {
        Speciable[] speciableObjects = clone.gameObject.GetComponentsInChildren<Speciable>();
        foreach (Speciable speciable in speciableObjects)
        {
            speciable.doSpecialAbility();
        }
    }

}
