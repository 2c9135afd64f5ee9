/*
 * For the unit it sits on, the recorder writes movement and action records into the current
 * recording held by mCloningManager. Each record is stamped with the current round time, and it
 * goes into the host or peer recording according to this side's host status. Only the side with
 * authority records: Start creates the recording, FixedUpdate adds a position record every step,
 * and the other methods add animation, rotation and ability records.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class mUnitRecorder : mNetworkBehaviour
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected void Start()
    {
        // Sides without authority disable the component, so only one side records each unit.
        if (!hasAuthority())
        {
            enabled = false;
        }
        else
        {
            // Start requires mCloningManager.instance to be set already. The spawn position is
            // stored with z at 0.
            mCloningManager.instance.createRecording(GetComponent<mPlayerCharacter>().getUnitId(), new Vector3(transform.position.x, transform.position.y, 0f), ConnectionController.getInstance().isHost());
        }
    }

    public void endOfRecord()
    {
        // Disabling stops the per-step position records, but explicit record calls made after this
        // still add records.
        enabled = false;
    }

    public void addRecord(UnitRecord record)
    {
        mCloningManager.instance.addRecordToCurrent(record, ConnectionController.getInstance().isHost());
    }

    public void recordBoolAnimation(short animId, bool on)
    {
        mCloningManager.instance.addRecordToCurrent(new UnitBoolAnimationRecord(mGameTimeController.instance.getCurrentRoundTime(), animId, on), ConnectionController.getInstance().isHost());
    }

    public void recordTriggerAnimation(short animId)
    {
        mCloningManager.instance.addRecordToCurrent(new UnitTriggerAnimationRecord(mGameTimeController.instance.getCurrentRoundTime(), animId), ConnectionController.getInstance().isHost());
    }

    public void recordFloatAnimation(short animId, float value)
    {
        mCloningManager.instance.addRecordToCurrent(new UnitFloatAnimationRecord(mGameTimeController.instance.getCurrentRoundTime(), animId, value), ConnectionController.getInstance().isHost());
    }

    public void recordRotatorState(bool facingRight)
    {
        mCloningManager.instance.addRecordToCurrent(new UnitRotatorRecord(mGameTimeController.instance.getCurrentRoundTime(), facingRight), ConnectionController.getInstance().isHost());
    }

    /// <summary>
    /// This overload carries a priority and goes through addRecord, unlike the other record
    /// methods. It is the only virtual one, so subclasses can change it.
    /// </summary>
    public virtual void recordRotatorState(bool facingRight, short priority)
    {
        addRecord(new UnitRotatorRecord(mGameTimeController.instance.getCurrentRoundTime(), facingRight, priority));
    }

    public void recordSpecialAbility()
    {
        mCloningManager.instance.addRecordToCurrent(new SpecialAbilityRecord(mGameTimeController.instance.getCurrentRoundTime()), ConnectionController.getInstance().isHost());
    }

    protected void FixedUpdate()
    {
        if(hasAuthority())
        {
            // A position record is added on every fixed step, which gives replay one sample per
            // physics step.
            mCloningManager.instance.addRecordToCurrent(new UnitPositionRecord(mGameTimeController.instance.getCurrentRoundTime(), transform.position.x, transform.position.y), ConnectionController.getInstance().isHost());
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        //nothing
    }
}
