/*
 * Registers the object with EnemyTargetsController as a player target or a clone target on Start.
 * activateTarget toggles whether it counts and asks the controller to refresh its list. Dying
 * deactivates it.
 */
using UnityEngine;

public class ShootableTarget : MonoBehaviour, Dieable
{
    [SerializeField]
    public float height;

    [SerializeField]
    private bool isPlayer;

    private bool activeTarget = true;

    private void Start()
    {
        if (isPlayer)
        {
            EnemyTargetsController.instance.addPlayerTarget(this);
        }
        else
        {
            EnemyTargetsController.instance.addCloneTarget(this);
        }
    }

    public void activateTarget(bool on)
    {
        this.activeTarget = on;
        EnemyTargetsController.instance.updateTargetsList();
    }

    public bool isActiveTarget()
    {
        return activeTarget;
    }
  

    public virtual void onDie()
    {
        activateTarget(false);
    }

    public void onDieFinal()
    {

    }

}
