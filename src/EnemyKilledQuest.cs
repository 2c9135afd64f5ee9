/*
 * Counts every enemy kill in co-op or single-player toward progress until maxProgress is reached.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Attack", menuName = "Quest/Enemy kill")]
public class EnemyKilledQuest : Quest
{
    public override void startTracking (System.Action onQuestCompleted)
    {
        base.startTracking(onQuestCompleted);
        // incrementProgress calls stopTracking on completion, which removes these handlers, so
        // later kills are not counted.
        Singleton<GlobalCallbacksManager>.Instance.onCoopEnemyKilled += enemyKilled;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled += enemyKilled;
    }

    public override void stopTracking ()
    {
        base.stopTracking();
        Singleton<GlobalCallbacksManager>.Instance.onCoopEnemyKilled -= enemyKilled;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled -= enemyKilled;
    }


    /// <summary>
    /// The id is ignored, so every enemy kind counts alike.
    /// </summary>
    private void enemyKilled(int id)
    {
        incrementProgress();
    }
}
