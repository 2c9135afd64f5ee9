/*
 * The game-wide events. Each method is called where the thing happens in the game and raises its
 * event for whoever listens (quests, analytics, the shop, missions, co-op, skins).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each raise method checks its event for null first, since invoking an event with no subscribers
/// would throw; handlers then run synchronously, in the order they subscribed, on the caller's
/// thread.
/// </summary>
public class GlobalCallbacksManager : Singleton<GlobalCallbacksManager>
{
	// Single-player
	public event Action<int> onSingleplayerGameStarted;
	/// <summary>
	/// Arguments: the level id, the ids in clonesUsed and the time as a float.
	/// </summary>
	public event Action<int, List<int>, float> onSingleplayerGameCompleted;
	public event Action<int, List<int>, float> onSingleplayerGameFailed;
	public event Action<int> onSingleplayerEnemySpawned;
	public event Action<int> onSingleplayerEnemyKilled;
	public event Action<int> onSingleplayerCloneCreated;
	public event Action<Hero> onHeroSpawned;
	public event Action onMissionSelectOpened;

	// Co-op
	public event Action<mCoopLevelSettings> onRandomCoopSearchStarted;
	public event Action<mCoopLevelSettings> onInviteCoopStarted;
	public event Action<int> onCoopInvitationAccepted;
	/// <summary>
	/// Carries the level id and the randomCoplayer flag given to coopGameStarted.
	/// </summary>
	public event Action<int, bool> onCoopGameStarted;
	public event Action<int, List<int>, float> onCoopGameCompleted;
	public event Action<int, List<int>, float> onCoopGameFailed;
	public event Action<int> onCoopEnemyKilled;
	public event Action<int> onCoopCloneCreated;
	public event Action onMultiplayerUnlocked;

	// Shop
	public event Action<int, int> onUnitPurchased;
	/// <summary>
	/// Item id, a type string and the price, in that order.
	/// </summary>
	public event Action<int, string, int> onHeroItemPurchased;
	/// <summary>
	/// Order is price, then currency code, then coins granted; IAPManager passes the price times
	/// 100, so 0.99 arrives as 99.
	/// </summary>
	public event Action<int, string, int> onCoinsPurchased;
	/// <summary>
	/// Price and currency as for coins; the last string is the soundtrack type's enum name, METAL
	/// when IAPManager raises it.
	/// </summary>
	public event Action<int, string, string> onSoundtrackPurchased;
	public event Action<int> onSkinPurchased;
	/// <summary>
	/// The skin id and whether it is now equipped, so one event covers both putting a skin on and
	/// taking it off.
	/// </summary>
	public event Action<int, bool> onSkinEquipped;

	// Quests
	public event Action<string> onNewQuest;
	public event Action<string> onQuestViewed;
	public event Action<string> onQuestCompleted;
	public event Action<string> onQuestRewardCollected;
	public event Action<string> onQuestSkipped;
	public event Action onQuestPanelOpened;

	/// <summary>
	/// A handler that throws stops the handlers after it, and the exception reaches the caller; the
	/// same holds for every raise method here.
	/// </summary>
	public void singleplayerGameStarted(int levelId)
	{
		if (onSingleplayerGameStarted != null) onSingleplayerGameStarted(levelId);
	}

	public void singleplayerGameCompleted(int levelId, List<int> clonesUsed, float time)
	{
		if (onSingleplayerGameCompleted != null) onSingleplayerGameCompleted(levelId, clonesUsed, time);
	}

	public void singleplayerGameFailed(int levelId, List<int> clonesUsed, float time)
	{
		if (onSingleplayerGameFailed != null) onSingleplayerGameFailed(levelId, clonesUsed, time);
	}

	public void singleplayerEnemySpawned(int unitId)
	{
		if (onSingleplayerEnemySpawned != null) onSingleplayerEnemySpawned(unitId);
	}

	public void singleplayerEnemyKilled(int unitId)
	{
		if (onSingleplayerEnemyKilled != null) onSingleplayerEnemyKilled(unitId);
	}

	public void singleplayerCloneCreated(int unitId)
	{
		if (onSingleplayerCloneCreated != null) onSingleplayerCloneCreated(unitId);
	}

	public void heroSpawned(Hero hero)
	{
		if (onHeroSpawned != null) onHeroSpawned(hero);
	}

	public void missionSelectOpened()
	{
		if (onMissionSelectOpened != null) onMissionSelectOpened();
	}

	public void randomCoopSearchStarted(mCoopLevelSettings level)
	{
		if (onRandomCoopSearchStarted != null) onRandomCoopSearchStarted(level);
	}

	public void inviteCoopStarted(mCoopLevelSettings level)
	{
		if (onInviteCoopStarted != null) onInviteCoopStarted(level);
	}

	public void coopInvitationAccepted(int levelId)
	{
		if (onCoopInvitationAccepted != null) onCoopInvitationAccepted(levelId);
	}

	/// <summary>
	/// randomCoplayer is passed through unchanged as the event's second argument.
	/// </summary>
	public void coopGameStarted(int levelId, bool randomCoplayer)
	{
		if (onCoopGameStarted != null) onCoopGameStarted(levelId, randomCoplayer);
	}

	public void coopGameCompleted(int levelId, List<int> clonesUsed, float time)
	{
		if (onCoopGameCompleted != null) onCoopGameCompleted(levelId, clonesUsed, time);
	}

	public void coopGameFailed(int levelId, List<int> clonesUsed, float time)
	{
		if (onCoopGameFailed != null) onCoopGameFailed(levelId, clonesUsed, time);
	}

	public void coopEnemyKilled(int unitId)
	{
		if (onCoopEnemyKilled != null) onCoopEnemyKilled(unitId);
	}

	public void coopCloneCreated(int unitId)
	{
		if (onCoopCloneCreated != null) onCoopCloneCreated(unitId);
	}

	public void multiplayerUnlocked()
	{
		if (onMultiplayerUnlocked != null) onMultiplayerUnlocked();
	}

	public void unitPurchased(int unitId, int price)
	{
		if (onUnitPurchased != null) onUnitPurchased(unitId, price);
	}

	public void heroItemPurchased(int itemId, string type, int price)
	{
		if (onHeroItemPurchased != null) onHeroItemPurchased(itemId, type, price);
	}

	/// <summary>
	/// Forwarded in the same order it arrives: price, then currency, then amount.
	/// </summary>
	public void coinsPurchased(int price, string currency, int amount)
	{
		if (onCoinsPurchased != null) onCoinsPurchased(price, currency, amount);
	}

	public void soundtrackPurchased(int price, string currency, string type)
	{
		if (onSoundtrackPurchased != null) onSoundtrackPurchased(price, currency, type);
	}

	public void skinPurchased(int skinId)
	{
		if (onSkinPurchased != null) onSkinPurchased(skinId);
	}

	/// <summary>
	/// equipped is forwarded as given, so a listener learns from it whether the skin went on or
	/// came off.
	/// </summary>
	public void skinEquipped(int skinId, bool equipped)
	{
		if (onSkinEquipped != null) onSkinEquipped(skinId, equipped);
	}

	public void newQuest(string questName)
	{
		if (onNewQuest != null) onNewQuest(questName);
	}

	public void questViewed(string questName)
	{
		if (onQuestViewed != null) onQuestViewed(questName);
	}

	public void questCompleted(string questName)
	{
		if (onQuestCompleted != null) onQuestCompleted(questName);
	}

	public void questRewardCollected(string questName)
	{
		if (onQuestRewardCollected != null) onQuestRewardCollected(questName);
	}

	public void questSkipped(string questName)
	{
		if (onQuestSkipped != null) onQuestSkipped(questName);
	}

	/// <summary>
	/// Raised with no arguments, like missionSelectOpened and multiplayerUnlocked.
	/// </summary>
	public void questPanelOpened()
	{
		if (onQuestPanelOpened != null) onQuestPanelOpened();
	}
}
