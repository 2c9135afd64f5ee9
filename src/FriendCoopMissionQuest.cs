/*
 * Counts co-op games that begin after the player invited someone or accepted an invitation, and
 * skips games begun from a random coplayer search. The search, invite and acceptance events each
 * overwrite one in-memory flag, and the game-start event reads it. Only the most recent of those
 * events decides.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Cooperation", menuName = "Quest/Play coop with friend")]
public class FriendCoopMissionQuest : Quest
{
    /// <summary>
    /// Starts true, so a co-op game started with no earlier search or invite event still counts.
    /// </summary>
    private bool invited = true;

    public override void startTracking (System.Action onQuestCompleted)
    {
        base.startTracking (onQuestCompleted);
        Singleton<GlobalCallbacksManager>.Instance.onRandomCoopSearchStarted += startedRandomSearch;
        Singleton<GlobalCallbacksManager>.Instance.onInviteCoopStarted += invitedPlayer;
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameStarted += coopGameStarted;
		Singleton<GlobalCallbacksManager>.Instance.onCoopInvitationAccepted += invitationAccepted;
    }

    public override void stopTracking ()
    {
        base.stopTracking ();
        Singleton<GlobalCallbacksManager>.Instance.onRandomCoopSearchStarted -= startedRandomSearch;
        Singleton<GlobalCallbacksManager>.Instance.onInviteCoopStarted -= invitedPlayer;
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameStarted -= coopGameStarted;
		Singleton<GlobalCallbacksManager>.Instance.onCoopInvitationAccepted -= invitationAccepted;
    }

    /// <summary>
    /// randomCoplayer is not consulted. For example, a search followed by an accepted invitation
    /// leaves the flag true and counts.
    /// </summary>
    private void coopGameStarted(int levelId, bool randomCoplayer)
    {
        if (invited)
        {
            incrementProgress();
        }
    }

    private void startedRandomSearch(mCoopLevelSettings level)
    {
        invited = false;
    }

    private void invitedPlayer(mCoopLevelSettings level)
    {
        invited = true;
    }

	private void invitationAccepted(int levelId)
	{
		invited = true;
	}
}
