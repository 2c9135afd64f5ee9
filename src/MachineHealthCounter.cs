/*
 * A machine health counter that binds its own serialized health bar in Awake and takes damage only
 * while the inherited counting flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MachineHealthCounter : newHealthCounter
{
    [SerializeField] private HealthBar machineHealthBar;

    protected virtual void Awake()
    {
        setHealthBar(machineHealthBar);
    }

    public override void getHit(float damage)
    {
        if (counting)
            changeHealth(-damage);
    }
}
