/*
 * Advances progress when multiplayer becomes unlocked, and is offered only while multiplayer is
 * still locked.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Multiplayer", menuName = "Quest/Unlock multiplayer")]
public class MultiplayerUnlockQuest : Quest
{
    public override bool isEligible()
    {
        return !Singleton<mUserProgressManager>.Instance.isMultiplayerUnlocked();
    }

    public override void startTracking (System.Action onQuestCompleted)
    {
        base.startTracking(onQuestCompleted);
        // incrementProgress is attached directly, so each unlock event adds one step. With
        // maxProgress 1, a single event completes the quest.
        Singleton<GlobalCallbacksManager>.Instance.onMultiplayerUnlocked += incrementProgress;
    }

    public override void stopTracking ()
    {
        base.stopTracking();
        Singleton<GlobalCallbacksManager>.Instance.onMultiplayerUnlocked -= incrementProgress;
    }
}
