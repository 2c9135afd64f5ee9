/*
 * Answers progress questions for the player: total stars from the single-player and co-op
 * managers, unlock flags for multiplayer and units, and completion of specific single-player
 * levels judged by whether they hold any stars. It also collects UserProgress entries for the
 * level being played, cleared when a single-player or co-op game starts once init has subscribed.
 */
using System.Collections.Generic;
using UnityEngine;

public class mUserProgressManager : Singleton<mUserProgressManager> {

	HeroProgressManager heroProgress;
	List<UserProgress> currentLevelProgress = new List<UserProgress>();

	void Awake() {
		// Created in Awake but only initialised by init.
		heroProgress = new HeroProgressManager ();
	}

	public int getStarsAchievedCount() {
		return mCoopLevelsProgressManager.getAllStarsAchieved () + LevelsProgressManager.getAllStarsAchieved ();
	}

	public bool isMultiplayerUnlocked() {
		return PersistedValue.getPersistedInt ("odemknuljsemmulti", 0).getBool ();
	}

	public bool isWholeShopAccesible() {
		return isTheBladefuryCompleted ();
	}

	public bool isTheBladefuryCompleted() {

		return LevelsProgressManager.getStarsAchieved (8) > 0;
	}

	public bool isTheAssaultCompleted() {

		return LevelsProgressManager.getStarsAchieved (7) > 0;
	}

	public bool isPrologCompleted() {
		return LevelsProgressManager.getStarsAchieved (Level.TUTORIAL) > 0;
	}

	public void setMultiplayerUnlocked(bool unlocked) {

		PersistedValue.getPersistedInt ("odemknuljsemmulti", 0).setBool (unlocked);

		if (unlocked) {
			GlobalCallbacksManager.Instance.multiplayerUnlocked ();
		}
	}

	public bool isUnitUnlocked(int unitId) {

		return mBoughtItemsManager.Instance.isUnitUnlocked (unitId);
	}

	public void unlockUnit(int unitId) {

		// The unit's shop price is forwarded so the purchase callback receives it.
		mBoughtItemsManager.Instance.setUnitBought (unitId, UnitsSettings.getUnit (unitId).unit.ShopPrice);
	}

	public HeroProgressManager getHeroProgress() {
		return heroProgress;
	}

	public void init() {

		heroProgress.init ();

		// Each init call adds another pair of handlers.
		GlobalCallbacksManager.Instance.onSingleplayerGameStarted += (id) => resetLevelProgress();
		GlobalCallbacksManager.Instance.onCoopGameStarted += (id, randomPlayer) => resetLevelProgress ();
	}

	public void addCurrentLevelProgress(UserProgress progress) {
		currentLevelProgress.Add (progress);
	}

	public List<UserProgress> getCurrentLevelProgress() {
		// Returns the live list, so callers see later additions and the clear at the next game
		// start.
		return currentLevelProgress;
	}

	void resetLevelProgress() {
		currentLevelProgress.Clear ();
	}
}
