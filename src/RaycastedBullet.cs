/*
 * Raycast bullet contract: toggled by setShooting, reporting each hit and a float to added
 * listeners.
 */
using System;
using UnityEngine;

public interface RaycastedBullet
{
    void setShooting(bool on);
    void setHitListener(Action<RaycastHit2D, float> listener);
    void unsetHitListener(Action<RaycastHit2D, float> listener);
}
