/*
 * Counts creations of one configured clone type, in co-op or single-player, toward the quest's
 * progress.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Create", menuName = "Quest/Clone create")]
public class CloneCreatedQuest : Quest
{
    [SerializeField]
    private int cloneId;

    public override void startTracking(System.Action onQuestCompleted)
    {
        base.startTracking(onQuestCompleted);
        // Both modes feed the same handler, so a clone counts once whichever mode made it, and
        // stopTracking must remove both subscriptions.
        Singleton<GlobalCallbacksManager>.Instance.onCoopCloneCreated += cloneCreated;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerCloneCreated += cloneCreated;
    }

    public override void stopTracking()
    {
        base.stopTracking();
        Singleton<GlobalCallbacksManager>.Instance.onCoopCloneCreated -= cloneCreated;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerCloneCreated -= cloneCreated;
    }

    private void cloneCreated(int id)
    {
        // Other ids are ignored, and each match adds one step.
        if (cloneId == id)
        {
            incrementProgress();
        }
    }
}
