/*
 * Runs the quest cycle: one current quest at a time, then a wait before the next. The quest index
 * (-1 while waiting), the viewed flag, the completed count and the end of the wait persist between
 * sessions. A quest is tracked only once viewed. Collecting its reward clears it and starts a
 * three-hour wait, which a real-time coroutine counts down to newQuest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestsManager : Singleton<QuestsManager>{
	private const float QUEST_INTERVAL = 3*3600;

	private Quest currentQuest;
	private float secondsToNextQuest;

	private PersistedValue storedQuest;
	private PersistedValue questViewed;
	private PersistedValue questsCompleted;

	protected void Start(){
		storedQuest = PersistedValue.getPersistedInt("kuarefsanawdtkvest", -1);
		questViewed = PersistedValue.getPersistedInt("vjuvdwfaaetkvest", 0);
		questsCompleted = PersistedValue.getPersistedInt("koliksemudelalkvestu", 0);
		// -1 means no quest is held, so the remaining wait is rebuilt from the stored end time.
		if(storedQuest.getValue() == -1){
			secondsToNextQuest = calculateTimeToNextQuest();
		}else{
			currentQuest = QuestSettings.getSettings().getQuest(storedQuest.getValue());
			// A viewed, unfinished quest resumes tracking, while an unviewed one waits for
			// setQuestViewed.
			if(questViewed.getBool() && !currentQuest.isCompleted()){
				currentQuest.startTracking(questCompleted);
			}
		}
		if(currentQuest == null){
			checkForNewQuest();
			checkForFirstQuest();
		}
	}

	private void checkForFirstQuest(){
		if(questsCompleted.getValue() == 0){
			Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted += missionCompleted;
			Singleton<GlobalCallbacksManager>.Instance.onCoopGameCompleted += missionCompleted;
		}
	}

	private void missionCompleted(int id, List<int> clonesUsed, float time){
		// Only missions with id above 6, except 14, qualify. The first qualifying mission
		// unsubscribes both handlers. It zeroes the wait only while no quest is held and none has
		// been completed.
		if(id > 6 && id != 14){
			if(currentQuest == null && questsCompleted.getValue() == 0){
				secondsToNextQuest = 0f;
			}
			Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted -= missionCompleted;
			Singleton<GlobalCallbacksManager>.Instance.onCoopGameCompleted -= missionCompleted;
		}
	}

	public void initialise(){
	}

	private void checkForNewQuest(){
		StartCoroutine(newQuestRoutine());
	}

	private IEnumerator newQuestRoutine(){
		while(currentQuest == null){
			// Measures the real time elapsed over each wait instead of assuming one second. The
			// loop ends once newQuest sets a quest.
			float lastUpdate = Time.realtimeSinceStartup;
			yield return new WaitForSecondsRealtime(1f);
			secondsToNextQuest -= Time.realtimeSinceStartup - lastUpdate;
			if(secondsToNextQuest <= 0){
				newQuest();
			}
		}
	}

	public void newQuest(bool viewed = false){
		if(currentQuest != null){
			currentQuest.stopTracking();
		}
		questViewed.setBool(viewed);
		currentQuest = QuestSettings.getSettings().getNextQuest();
		// Persists the index that getNextQuest just stored, so a restart reloads the same quest.
		storedQuest.setValue(QuestSettings.getSettings().getCurrentQuestId());
		Singleton<GlobalCallbacksManager>.Instance.newQuest(currentQuest.getName());
		Singleton<mPlayfabManager>.Instance.stopQuestWaiting();
	}

	public bool hasQuest(){
		return currentQuest != null;
	}

	public bool isQuestViewed(){
		return questViewed.getBool();
	}

	public void setQuestViewed(){
		questViewed.setBool(true);
		currentQuest.startTracking(questCompleted);
		Singleton<GlobalCallbacksManager>.Instance.questViewed(currentQuest.getName());
	}

	private void questCompleted(){
		questsCompleted.setValue(questsCompleted.getValue() + 1);
		currentQuest.stopTracking();
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.QUEST_COMPLETED, 1f);
		ToastMessageManager.showMessage("Quest completed!");
		Singleton<GlobalCallbacksManager>.Instance.questCompleted(currentQuest.getName());
	}

	public void questRewardCollected(){
		string questName = currentQuest.getName();
		startWaitingForQuest();
		secondsToNextQuest = calculateTimeToNextQuest();
		checkForNewQuest();
		Singleton<GlobalCallbacksManager>.Instance.questRewardCollected(questName);
	}

	private void startWaitingForQuest(){
		// The end of the wait is stored as day of month, hour, minute and second, not as a full
		// date.
		storedQuest.setValue(-1);
		currentQuest = null;
		System.DateTime storedTime = System.DateTime.Now;
		storedTime = storedTime.AddSeconds(QUEST_INTERVAL);
		PersistedValue.getPersistedInt("tunekstkvstdej", -1).setValue(storedTime.Day);
		PersistedValue.getPersistedInt("tunekstkvsthaur", 0).setValue(storedTime.Hour);
		PersistedValue.getPersistedInt("tunekstkvstminyt", 0).setValue(storedTime.Minute);
		PersistedValue.getPersistedInt("tunekstkvstseknds", 0).setValue(storedTime.Second);
		Singleton<mPlayfabManager>.Instance.startQuestWaiting(3*3600);
	}

	private float calculateTimeToNextQuest(){
		int day = PersistedValue.getPersistedInt("tunekstkvstdej", -1).getValue();
		int hour = PersistedValue.getPersistedInt("tunekstkvsthaur", 0).getValue();
		int minute = PersistedValue.getPersistedInt("tunekstkvstminyt", 0).getValue();
		long second = PersistedValue.getPersistedInt("tunekstkvstseknds", 0).getValue();
		if(day == -1){
			startWaitingForQuest();
			return QUEST_INTERVAL;
		}
		// Turns the stored time and the current time into seconds and subtracts. For example, an
		// end at day 5 14:00:00 with now at day 5 12:30:00 gives 5400.
		second += day*24*60*60;
		second += hour*60*60;
		second += minute*60;

		second -= System.DateTime.Now.Day*24*60*60;
		second -= System.DateTime.Now.Hour*60*60;
		second -= System.DateTime.Now.Minute*60;
		second -= System.DateTime.Now.Second;
		if(day < System.DateTime.Now.Day) second += System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month)*24*60*60; // the wait ends next month
		// Over 10861 seconds, just above the 10800-second interval, counts as due and gives 0. A
		// past end time comes out negative, which newQuestRoutine also treats as due.
		if(second > 10861){
			second = 0;
		}

		return second;
	}

	public Quest getCurrentQuest(){
		return currentQuest;
	}

	public int getSecondsToNextQuest(){
		return (int) secondsToNextQuest;
	}
}
