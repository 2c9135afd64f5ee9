/*
 * Adds gun-rotation recording: each call stores the angle, stamped with the current round time, in
 * the current cloning record.
 */
using UnityEngine;


public class JuggernautRecorder : UnitRecorder
{
    

    public void recordJuggernautGunRotation(float rotation)
    {
        CloningManager.instance.addRecordToCurrent(new JuggernautGunRotationRecord(GameTimeController.instance.getCurrentRoundTime(), rotation));
    }


}
