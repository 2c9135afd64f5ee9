/*
 * Shooting controller for the giant that skips each shot while its movement is stopped and
 * otherwise shoots as the base class does.
 */
using UnityEngine;

public class GiantShootingController : UnitCooldownedShootingManager {

    private GiantUnitMovement movement;

    protected override void Awake()
    {
        base.Awake();
        // Requires a GiantUnitMovement on the same object; shootOnce reads it without a null
        // check.
        movement = GetComponent<GiantUnitMovement>();
    }

    override protected void shootOnce()
    {
        if (movement.isStopped())
            return;
        base.shootOnce();
    }
}
