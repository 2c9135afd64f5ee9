/*
 * Movements of the host's and the peer's units are recorded each round, and these recordings are
 * replayed as clones in later rounds. During a round, the current host and peer recordings receive
 * records through addRecordToCurrent. prepareForNextRound appends both recordings to the static
 * cloneRecords list and disables the manager until RoundStart. While enabled, FixedUpdate spawns
 * each recording's clone once its spawn time is reached and then executes its records in
 * round-time order. The side with authority decides the spawn time and tells the others by index
 * through an 'S' message.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class mCloningManager : mNetworkBehaviour
{
    /// <summary>
    /// This list is static, so it outlives manager instances across rounds, and it is only emptied
    /// by clearCloningState.
    /// </summary>
    protected static List<UnitMovementsRecord> cloneRecords = new List<UnitMovementsRecord>();
    protected UnitMovementsRecord hostCurrentMovementsRecord, peerCurrentMovementsRecord;

    public static mCloningManager instance;

    private void MissionAwake()
    {
        instance = this;
        clearCloningState();
    }

    private void RoundStart()
    {
        enabled = true;
    }

    public void createRecording(int unitId, Vector3 position, bool host)
    {
        if (host)
        {
            hostCurrentMovementsRecord = new UnitMovementsRecord(unitId, mGameTimeController.instance.getCurrentRoundTime(), position);
        }
        else
        {
            peerCurrentMovementsRecord = new UnitMovementsRecord(unitId, mGameTimeController.instance.getCurrentRoundTime(), position);
        }
    }

    public void addRecording(UnitMovementsRecord recording, bool host)
    {
        // A recording with unit id 69 whose host flag differs from this side's host status is
        // stored as id 70, so spawnClone picks the coplayer's hero rather than the local one.
        if(recording.getUnitId() == 69 && host != ConnectionController.getInstance().isHost())
        {
            recording.setUnitId(70);
        }
        if (host)
        {
            hostCurrentMovementsRecord = recording;
        }
        else
        {
            peerCurrentMovementsRecord = recording;
        }
    }

    public int getCloneCount()
    {
        return cloneRecords.Count;
    }

    public UnitMovementsRecord getCurrentRecording(bool host)
    {
        if(host)
        {
            return hostCurrentMovementsRecord;
        }
        return peerCurrentMovementsRecord;
    }

    public void addRecordToCurrent(UnitRecord record, bool host)
    {
        if(host)
        {
            hostCurrentMovementsRecord.addRecord(record);
        } else
        {
            peerCurrentMovementsRecord.addRecord(record);
        }
    }

    /// <summary>
    /// Both current recordings must have been created or added before this call, since every entry
    /// in the list is dereferenced by the loop.
    /// </summary>
    public void prepareForNextRound()
    {
        cloneRecords.Add(hostCurrentMovementsRecord);
        cloneRecords.Add(peerCurrentMovementsRecord);
        foreach(UnitMovementsRecord record in cloneRecords)
        {
            // Clearing isSpawned on every recording makes all stored clones, old and new, respawn
            // in the next round.
            record.isSpawned = false;
        }
        // The manager stays disabled, so no replay runs, until RoundStart re-enables it.
        enabled = false;
    }

    protected void FixedUpdate()
    {
        for(int i = 0; i < cloneRecords.Count; i++)
        {
            processRecordingUpdate(i);
        }
    }

    protected void processRecordingUpdate(int recordingIndex)
    {
        UnitMovementsRecord recording = cloneRecords[recordingIndex];
        if(!recording.isSpawned)
        {
            // Only the authority side compares the spawn time. Other sides wait for the 'S'
            // message carrying this index, so the list order must match on all sides.
            if (hasAuthority() && recording.getSpawnTime() <= mGameTimeController.instance.getCurrentRoundTime())
            {
                sendNetworkBehaviourMessage(getBehaviourMessageBuilder('S').addShorts(new short[] { (short)recordingIndex }));
                spawnClone(recording);
            }
            return;
        }

        // This is a while loop rather than an if, so a step that falls behind executes every
        // record whose time has passed. For example, records at 1.00, 1.02 and 1.04 all run when
        // the round time reaches 1.05.
        while (!recording.ended && recording.getCurrentRecord().getTime() <= mGameTimeController.instance.getCurrentRoundTime())
        {
            recording.executeRecord();
        }
    }

    protected void spawnClone(UnitMovementsRecord recording)
    {
        CloneController clone;
        // Id 69 spawns the local player's current hero and id 70 spawns the coplayer's hero. Every
        // other id is looked up in mCoopUnitsSettings.
        if (recording.getUnitId() == 69)
        {
            clone = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().coopSpawnClone(recording.getSpawnPosition(), Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero()).GetComponent<CloneController>();
        } else if(recording.getUnitId() == 70)
        {
            clone = ConnectionController.getInstance().getCoplayer().getHero().getHeroType().coopSpawnClone(recording.getSpawnPosition(), ConnectionController.getInstance().getCoplayer().getHero()).GetComponent<CloneController>();
        } else
        {
            clone = mCoopUnitsSettings.getUnit(recording.getUnitId()).unit.spawnClone(recording.getSpawnPosition()).GetComponent<CloneController>();
        }
        recording.prepareRecording(clone);
    }

    public static void clearCloningState()
    {
        cloneRecords = new List<UnitMovementsRecord>();
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        switch(message.getCategory())
        {
            case 'S':
                spawnClone(cloneRecords[message.getNextShort()]);
                break;
        }
    }

    /// <summary>
    /// The ids are returned in list order, with one entry per recording, so duplicates are kept.
    /// </summary>
    public List<int> getClonesUsed()
    {
        List<int> result = new List<int>();
        foreach(UnitMovementsRecord recording in cloneRecords)
        {
            result.Add(recording.getUnitId());
        }
        return result;
    }
}
