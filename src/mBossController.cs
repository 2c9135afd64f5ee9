/*
 * The boss cycles through its stage components in array order, starting at stage 0 in Start. Each
 * stage hands control back through nextStage, which wraps around after the last stage. On death,
 * the boss only sets the animator's "dead" flag.
 */
using UnityEngine;

public class mBossController : mNetworkBehaviour, Dieable
{
    protected Animator animator;
    [SerializeField]
    private mBossStageController[] stages;
    protected int currentStage;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
    }

    protected virtual void Start()
    {
        // The stages array must hold at least one entry, since index 0 is used directly.
        startStage(0);
    }

    private void startStage(int stage)
    {
        currentStage = stage;
        stages[currentStage].startStage();
    }

    public void nextStage()
    {
        // Stages wrap around; with three stages the order runs 0, 1, 2, 0, 1 and so on.
        currentStage++;
        if (currentStage == stages.Length)
        {
            currentStage = 0;
        }
        startStage(currentStage);
    }

    public virtual void onDie()
    {
        animator.SetBool("dead", true);
    }

    public void onDieFinal()
    {
    }

    private void dieFinal()
    {
        mCoopVictoryConditions.instance.bossKilled();
    }
    
    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        //nothing
    }
}
