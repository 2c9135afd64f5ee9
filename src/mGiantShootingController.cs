/*
 * Cooldowned shooting for the giant that skips each shot while the giant's movement component
 * reports it is stopped.
 */
using UnityEngine;

public class mGiantShootingController : mUnitCooldownedShootingManager
{
    private mGiantUnitMovement movement;

    protected override void Awake()
    {
        base.Awake();
        movement = GetComponent<mGiantUnitMovement>();
    }

    protected override void shootOnce()
    {
        if (movement.isStopped())
            return;
        base.shootOnce();
    }
}
