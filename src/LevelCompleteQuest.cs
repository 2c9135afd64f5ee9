/*
 * Counts wins on one configured level, in co-op or single-player, that use no more than
 * maxClonesUsed clones and earn at least minStarsAchieved stars. Stars are judged by comparing the
 * clone count with each level's per-tier clone thresholds. The thresholds come from the co-op
 * level settings when the level is found there, and otherwise from the normal level settings.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Mission", menuName = "Quest/Complete mission")]
public class LevelCompleteQuest : Quest
{
    [SerializeField]
    private int levelId;
    [SerializeField]
    private int maxClonesUsed;
    [SerializeField]
    private int minStarsAchieved;

    public override void startTracking(System.Action onQuestCompleted)
    {
        base.startTracking(onQuestCompleted);
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameCompleted += missionCompleted;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted += missionCompleted;
    }

    public override void stopTracking()
    {
        base.stopTracking();
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameCompleted -= missionCompleted;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted -= missionCompleted;
    }

    /// <summary>
    /// The parameter shadows the field, so the check below compares it with this.levelId. time is
    /// not used.
    /// </summary>
    private void missionCompleted(int levelId, List<int> clonesUsed, float time)
    {
        if (levelId != this.levelId)
        {
            return;
        }
        // This cap applies separately from stars: with maxClonesUsed 4, a 5-clone win is rejected
        // even if its stars would pass.
        if (clonesUsed.Count > maxClonesUsed)
        {
            return;
        }
        if (!hasAchievedEnoughStars(levelId, clonesUsed.Count))
        {
            return;
        }
        incrementProgress();
    }
    
    /// <summary>
    /// This reads the field levelId, which equals the argument here because missionCompleted has
    /// already returned on a mismatch. Example: with minStarsAchieved 2 and twoStarsCloneCount 3, a
    /// 3-clone win passes and a 4-clone win fails.
    /// </summary>
    private bool hasAchievedEnoughStars(int levelid, int clonesUsed)
    {
        mCoopLevelSettings coopSettings = mCoopLevelsSettings.getSettings().getLevel(levelId);
        LevelSettings normalSettings = LevelsSettings.getSettings().getLevel(levelId);

        // A level found in the co-op settings uses those thresholds. Otherwise normalSettings must
        // be non-null or the reads below throw.
        if (coopSettings != null)
        {
            if (minStarsAchieved == 3 && clonesUsed > coopSettings.threeStarsCloneCount)
            {
                return false;
            }
            if (minStarsAchieved == 2 && clonesUsed > coopSettings.twoStarsCloneCount)
            {
                return false;
            }
            if (minStarsAchieved == 1 && clonesUsed > coopSettings.oneStarCloneCount)
            {
                return false;
            }
        }
        else
        {
            if (minStarsAchieved == 3 && clonesUsed > normalSettings.threeStarsCloneCount)
            {
                return false;
            }
            if (minStarsAchieved == 2 && clonesUsed > normalSettings.twoStarsCloneCount)
            {
                return false;
            }
            if (minStarsAchieved == 1 && clonesUsed > normalSettings.oneStarCloneCount)
            {
                return false;
            }
        }
        // A minStarsAchieved outside 1 to 3, such as 0, matches no check and so always passes.
        return true;
    }
}
