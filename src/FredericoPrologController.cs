/*
 * Scripts the prolog cloning machine on timers. startMachine fires the start trigger at 0 and 3.5
 * s, each setting the machine's cloning flag one second later. It spawns clones at 2 and 4.15 s
 * and clears the flag at 3 and 6 s.
 */
using UnityEngine;

public class FredericoPrologController : MonoBehaviour {

    public static FredericoPrologController instance;

    [SerializeField] private Animator machineAnimator;
    [SerializeField] private GameObject spawnedClone;
    [SerializeField] private GameObject spawnedClone2;
    private Animator animator;

    private void Awake() {
        instance = this;
        animator = GetComponent<Animator>();
    }

    public void startMachine()
    {
        startMachineAnim();
        // Invoke uses method names, so renaming these methods breaks the schedule.
        Invoke("spawnClone", 2);
        Invoke("machineStopped", 3.0f);
        Invoke("startMachineAnim", 3.5f);
        Invoke("spawnClone", 4.15f);
        Invoke("machineStopped", 6.0f);
    }

    void startMachineAnim()
    {
        animator.SetTrigger("startMachine");
        Invoke("machineStarted", 1);
    }

    void machineStarted()
    {
        machineAnimator.SetBool("cloning", true);
    }

    void machineStopped()
    {
        machineAnimator.SetBool("cloning", false);
    }

    void spawnClone()
    {
        // The first call shows the first clone; once that one is active, the next call shows the
        // second.
        if (!spawnedClone.activeInHierarchy)
            spawnedClone.SetActive(true);
        else
            spawnedClone2.SetActive(true);
    }

    public void performBeep()
    {
        mSfxManager.Instance.playClip(mSfxClip.BEEP, 0.3f);
    }
}
