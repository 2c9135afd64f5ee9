/*
 * The player unit's body, which reacts to death and connects the unit to game systems according to
 * authority. On the owning side the camera follows it and clone creation is reported by unitId,
 * while the other side registers it as the remote player. On death it plays the dead animation and
 * changes physics layer. At the final stage it stops colliding and simulating, ends the local
 * recording, and reports which player died.
 */
using UnityEngine;

public class mPlayerCharacter : mNetworkBehaviour, Dieable
{
    [SerializeField]
    private int unitId;
    
    protected Animator animator;
    protected mUnitRecorder recorder;

    public mPlayerCharacter()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        recorder = GetComponent<mUnitRecorder>();
    }

    protected virtual void Start()
    {
        if (hasAuthority())
        {
            CameraController.instance.setFollowTarget(transform);
            Singleton<GlobalCallbacksManager>.Instance.coopCloneCreated(unitId);
        }
        else
        {
            mGameController.instance.setRemotePlayerUnit(gameObject);
        }
    }

    public virtual void onDie()
    {
        animator.SetBool("dead", true);
        gameObject.layer = 22;
        if (hasAuthority())
        {
            // Only the owner records the unit, so only the owner records the death and hides its
            // control UI.
            recorder.recordBoolAnimation(UnitBoolAnimationRecord.DEAD, true);
            mUiManager.instance.showUnitControl(false);
        }
    }

    public void onDieFinal()
    {
        GetComponent<Collider2D>().enabled = false;
        // With the collider disabled and the body kinematic, the body stays where it died.
        GetComponent<Rigidbody2D>().isKinematic = true;
        if (hasAuthority())
        {
            recorder.endOfRecord();
            mGameController.instance.localPlayerDied();
        }
        else
        {
            mGameController.instance.remotePlayerDied();
        }
    }

    public int getUnitId()
    {
        return unitId;
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
    }
}
