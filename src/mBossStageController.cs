/*
 * Each concrete stage implements startStage. It finishes by calling stopStage, which asks the
 * mBossController on the same GameObject to start the next stage.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class mBossStageController : mNetworkBehaviour
{
    protected mBossController bossController;
    protected Animator animator;

    protected override void Awake()
    {
        base.Awake();
        bossController = GetComponent<mBossController>();
        animator = GetComponent<Animator>();
    }

    public abstract void startStage();

    /// <summary>
    /// Overrides that disable themselves should do so before calling this, since nextStage
    /// immediately starts the following stage.
    /// </summary>
    protected virtual void stopStage()
    {
        bossController.nextStage();
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
    }
}
