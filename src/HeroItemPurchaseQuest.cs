/*
 * Completes on a hero item purchase. The quest is offered only once the hero is unlocked and while
 * a persisted flag shows no purchase has yet counted for it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Mission", menuName = "Quest/Purchase hero item")]
public class HeroItemPurchaseQuest : Quest
{
	/// <summary>
	/// This key holds its own flag, separate from the shared progress slot that questReceived
	/// resets, so the quest stays ineligible after one purchase.
	/// </summary>
	private const string QUEST_ALREADY_COMPLETED = "yui31";

    public override void startTracking(System.Action onQuestCompleted)
    {
        base.startTracking(onQuestCompleted);
        Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased += itemPurchased;
    }

    public override void stopTracking()
    {
        base.stopTracking();
        Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased -= itemPurchased;
    }

    public override bool isEligible()
    {
        if (!Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked())
        {
            return false;
        }
		return !PersistedValue.getPersistedInt(QUEST_ALREADY_COMPLETED, 0).getBool();
    }

    private void itemPurchased(int itemid, string type, int price)
    {
        // Any item, type or price counts, and the flag is set on every purchase, not only the one
        // that reaches maxProgress.
        incrementProgress();
		PersistedValue.getPersistedInt(QUEST_ALREADY_COMPLETED, 0).setBool(true);
    }
}
