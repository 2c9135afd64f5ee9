/*
 * In this boss stage, the giant throws a number of minions taken from the minion queue. The
 * authority side reads the count and sends it in an 'M' message, and the stage begins throwing
 * when that message is handled. Each performThrow throws one minion, and the stage ends 2 s after
 * the last throw, or 1 s after start when there is nothing to throw.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class mGiantMinionThrowStageController : mBossStageController
{
    [SerializeField]
    private mGiantBossMinionsQeueController minionQeue;

    private int minionsToThrow;

    public override void startStage()
    {
        enabled = true;

        if (hasAuthority())
        {
            // The throw count is sent in the message and never stored directly, so throwing starts
            // only when the 'M' message is received.
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('M').addShorts(new short[] { (short)minionQeue.getMinionsToThrowCount()}), true, true);
        }
    }

    private void startThrowing()
    {
        if (minionsToThrow > 0)
        {
            animator.SetBool("throwing", true);
        }
        else
        {
            Invoke("stopStage", 1f);
        }
    }

    public void performThrow()
    {
        // With a count of 3, the third call reaches 0, stops the throwing animation and schedules
        // the stage end. A call made after the count reaches 0 would make it negative and would
        // not end the stage again.
        minionsToThrow--;
        minionQeue.throwNextMinion();
        if (minionsToThrow == 0)
        {
            animator.SetBool("throwing", false);
            Invoke("stopStage", 2f);
        }
    }

    protected override void stopStage()
    {
        // The stage is disabled before handing over, because the base call immediately starts the
        // next stage.
        enabled = false;
        base.stopStage();
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        switch(message.getCategory())
        {
            case 'M':
                minionsToThrow = message.getNextShort();
                startThrowing();
                break;
        }
    }
}
