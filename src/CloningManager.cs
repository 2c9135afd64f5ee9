/*
 * Records the player's unit during a round and replays earlier rounds' recordings as clones.
 * UnitRecorder opens a recording through createRecording and feeds it through addRecordToCurrent.
 * prepareForNextRound files that recording with the clones and switches replay off until
 * RoundStart turns it back on. On each fixed step, a recording spawns its clone once the round
 * clock reaches its spawn time, and after that applies every record whose time has come.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public abstract class CloningManager : MonoBehaviour {

	public static CloningManager instance;

    protected UnitMovementsRecord currentMovementsRecord;
    protected List<UnitMovementsRecord> cloneRecords = new List<UnitMovementsRecord>();

    protected virtual void MissionAwake() {
        instance = this;
    }

    void RoundStart() {
        enabled = true;
    }

    public void createRecording(int unitId, Vector3 position) {
        currentMovementsRecord = new UnitMovementsRecord(unitId, GameTimeController.instance.getCurrentRoundTime(), position);
    }

    public void addRecording(UnitMovementsRecord recording)
    {
        currentMovementsRecord = recording;
    }

    public int getCloneCount() {
        return cloneRecords.Count;
    }

    public void addRecordToCurrent(UnitRecord record) {
        currentMovementsRecord.addRecord(record);
    }

    public void prepareForNextRound() {
        // The round just played joins the clones, and every recording, old and new, is marked
        // unspawned so that it spawns again next round.
        cloneRecords.Add(currentMovementsRecord);
        foreach (UnitMovementsRecord record in cloneRecords) {
            record.isSpawned = false;
        }
        enabled = false;
    }

    protected void FixedUpdate() {
        for (int i = 0; i < cloneRecords.Count; i++) {
            processRecordingUpdate(i);
        }
    }

    protected void processRecordingUpdate(int recordingIndex) {
        UnitMovementsRecord record = cloneRecords[recordingIndex];
        // Spawning and replaying never happen in the same step, so a clone's records start on the
        // step after it spawns.
        if (!record.isSpawned) {
            if (record.getSpawnTime() <= GameTimeController.instance.getCurrentRoundTime()) {
                spawnClone(cloneRecords[recordingIndex]);
            }
            return;
        }
        // Applies every due record, so a step that lags several records behind catches up at once.
        while (!record.ended && 
            record.getCurrentRecord().getTime() <= GameTimeController.instance.getCurrentRoundTime()) {

            record.executeRecord();
        }
    }

    protected void spawnClone(UnitMovementsRecord recording) {
        GameObject clone;
        // Id 69 spawns from the current hero's type. Any other id is looked up in the unit
        // settings.
        if (recording.getUnitId() == 69) {
            clone = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().spawnClone(recording.getSpawnPosition());
        } else {
            Unit unit = UnitsSettings.getUnit(recording.getUnitId());
            clone = unit.unit.spawnClone(recording.getSpawnPosition());
        }
        // Rewinds the recording and binds it to the new clone before any record is applied.
        recording.prepareRecording(clone.GetComponent<CloneController>());
        newGameController.instance.cloneSpawned(clone);
	}

    public  List<int> getClonesUsed() {
        // One entry per filed recording, in filing order, with repeated unit ids kept.
        List<int> usedUnits = new List<int>();
        foreach(UnitMovementsRecord record in cloneRecords) {
            usedUnits.Add(record.getUnitId());
        }
        return usedUnits;
    }


}
