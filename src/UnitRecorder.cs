/*
 * Records the player's unit into the cloning manager's current recording. Start opens the
 * recording with the unit's id and x/y position. Each fixed step adds a position sample, and the
 * record methods add animation, facing and ability events stamped with the current round time.
 * CloningManager.instance must be set and a PlayerCharacter component present before Start runs.
 */
using UnityEngine;

[DisallowMultipleComponent]  
public class UnitRecorder : MonoBehaviour {
    protected virtual void Start() {
        CloningManager.instance.createRecording(GetComponent<PlayerCharacter>().getUnitId(), new Vector3(transform.position.x, transform.position.y,0));
    }

    public void endOfRecord() {
        // Disabling stops the per-step position samples, but the event methods still add records
        // when called.
        enabled = false;
    }

    public void addRecord(UnitRecord record) {
        CloningManager.instance.addRecordToCurrent(record);
    }

    public virtual void recordBoolAnimation(short animId, bool on) {
        addRecord(new UnitBoolAnimationRecord(GameTimeController.instance.getCurrentRoundTime(), animId, on));
    }

    public virtual void recordTriggerAnimation(short animId) {
        addRecord(new UnitTriggerAnimationRecord(GameTimeController.instance.getCurrentRoundTime(), animId));
    }

    public virtual void recordFloatAnimation(short animId, float value) {
        addRecord(new UnitFloatAnimationRecord(GameTimeController.instance.getCurrentRoundTime(), animId, value));
    }

    public virtual void recordRotatorState(bool facingRight) {
        addRecord(new UnitRotatorRecord(GameTimeController.instance.getCurrentRoundTime(), facingRight));
    }

    public virtual void recordRotatorState(bool facingRight,short priority)
    {
        addRecord(new UnitRotatorRecord(GameTimeController.instance.getCurrentRoundTime(), facingRight, priority));
    }

    public virtual void recordSpecialAbility()
    {
        addRecord(new SpecialAbilityRecord(GameTimeController.instance.getCurrentRoundTime()));
    }

    protected virtual void FixedUpdate() {
        addRecord(new UnitPositionRecord(GameTimeController.instance.getCurrentRoundTime(), transform.position.x, transform.position.y));
    }
}
