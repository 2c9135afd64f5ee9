/*
 * Plays the cloning machine animation and then spawns the player's unit. startCloning triggers
 * both animators, schedules stopCloning after the cloning time, and schedules spawnPlayerClone 0.1
 * s later. The cloning time grows more slowly than the clone count. The static field holds the
 * most recently awoken instance.
 */
using UnityEngine;

public class SpawnMachineController : MonoBehaviour {

    public static SpawnMachineController instance;
    protected int unitId;


    [SerializeField]
    private GameObject spawnPlace;

    [SerializeField]
    private Animator inventorAnimator;

    private void Awake()
    {
        instance = this;
    }

    public virtual void startCloning(int unitId, int clones)
    {
        this.unitId = unitId;
        inventorAnimator.SetTrigger("startMachine");
        GetComponent<Animator>().SetTrigger("start");
        Invoke("stopCloning", getCloningTime(clones));
        Invoke("spawnPlayerClone", getCloningTime(clones) + 0.1f);
    }

    protected void spawnPlayerClone()
    {
        newGameController.instance.spawnUnit(unitId);
    }

    private void stopCloning()
    {
        GetComponent<Animator>().SetBool("end", true);
    }


    protected float getCloningTime(int clones)
    {
        float shortest = 1;
        // Example: 10 clones give 1 + 10^0.7, about 6.0 seconds; 0 clones give 1.
        float extraTime = Mathf.Pow(clones, 0.7f);
        return shortest + extraTime;
    }

    public Transform getSpawnPlace()
    {
        return spawnPlace.transform;
    }

    public virtual void spawnButtonPressed()
    {

    }

    public void spawnAnimEnd()
    {

    }
}
