/*
 * This is an abstract target-listener base for enemy shooting components, with a no-op onDieFinal.
 */
using UnityEngine;

public abstract class mEnemyShootingManager : MonoBehaviour, mNewShootTargetListener
{
    public abstract void newTarget(mShootingTarget target);

    public virtual void onDieFinal()
    {
        
    }
}
