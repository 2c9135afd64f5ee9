/*
 * One unit's recording for replay: which unit to spawn, when and where, plus a time-ordered list
 * of records. prepareRecording binds a clone and rewinds the cursor. After that, each
 * executeRecord call applies one record until the list is used up. The non-serialized fields hold
 * replay state and are reset by prepareRecording.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class UnitMovementsRecord {
    private int unitId;

    private float spawnTime;
    /// <summary>
    /// Only x and y are kept; getSpawnPosition returns z as 0.
    /// </summary>
    private float spawnX;
    private float spawnY;

    [NonSerialized]
    protected CloneController clone;

    [NonSerialized]
    public bool isSpawned;
    [NonSerialized]
    public bool ended;

    [NonSerialized]
    protected int currentRecordPosition;

    /// <summary>
    /// Records must be added in time order, because replay stops at the first record that is not
    /// yet due.
    /// </summary>
    protected List<UnitRecord> records = new List<UnitRecord>(2 * 1024);

    public UnitMovementsRecord(int unitId, float spawnTime, Vector3 spawnPosition) {
        this.unitId = unitId;
        this.spawnTime = spawnTime;
        spawnX = spawnPosition.x;
        spawnY = spawnPosition.y;
    }


    public virtual void prepareRecording(CloneController clone) {
        currentRecordPosition = 0;
        this.clone = clone;
        isSpawned = true;
        ended = false;
    }

    public virtual UnitRecord getCurrentRecord() {
        return records[currentRecordPosition];
    }

    public virtual void executeRecord() {
        UnitRecord record = getCurrentRecord();
        record.applyRecord(clone);
        currentRecordPosition++;
        // ended is set once the last record is applied, so the caller stops before reading past
        // the end.
        if(currentRecordPosition >= records.Count) {
            ended = true;
        }
    }

    public virtual void addRecord(UnitRecord record) {
        records.Add(record);
    }

    public float getSpawnTime() {
        return spawnTime;
    }

    public int getUnitId()
    {
        return unitId;
    }

    public void setUnitId(int id)
    {
        unitId = id;
    }

    public Vector3 getSpawnPosition() {
        return new Vector3(spawnX, spawnY, 0);
    }

    public override string ToString() {
        return "UnitRecording: records count- " + records.Count + "unitId- " + unitId + "spawnTime- " + spawnTime;
    }
}
