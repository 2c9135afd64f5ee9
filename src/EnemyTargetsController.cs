/*
 * Holds the targets enemies can pick from: clone targets plus the player's character. Each add
 * rebuilds targetsList from scratch, clones first and the character last, keeping only non-null
 * targets that are active at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyTargetsController : MonoBehaviour
{

    public static EnemyTargetsController instance;

    private ShootableTarget character;
    /// <summary>
    /// Capacities are preset so the lists rarely need to grow.
    /// </summary>
    private List<ShootableTarget> cloneTargets = new List<ShootableTarget>(64);
    public List<ShootableTarget> targetsList = new List<ShootableTarget>(128);

    protected void Awake()
    {
        instance = this;
    }

    public List<ShootableTarget> getTargets()
    {
        return targetsList;
    }

    public ShootableTarget getTarget(short targetId)
    {
        // Ids at or past the end of the list give null.
        if (targetId >= targetsList.Count)
        {
            return null;
        }
        return targetsList[targetId];
    }

    public void updateTargetsList()
    {
        // The list is cleared and refilled, so targets that have become inactive drop out on each
        // rebuild.
        targetsList.Clear();
        foreach (ShootableTarget target in cloneTargets)
        {
            addTargetToList(target);
        }
        addTargetToList(character);
    }

    private void addTargetToList(ShootableTarget target)
    {
        if(target != null && target.isActiveTarget())
        {
            targetsList.Add(target);
        }
    }

    public void addPlayerTarget(ShootableTarget target)
    {
        this.character = target;
        updateTargetsList();
    }

    public void addCloneTarget(ShootableTarget target)
    {
        cloneTargets.Add(target);
        updateTargetsList();
    }
}
