/*
 * Quest panel showing the current quest, or a countdown to the next one when none is held. It
 * re-renders on onNewQuest. Showing an unseen quest marks it viewed, which starts its tracking.
 * Animator triggers flag new and completed quests. A rewarded video can replace the quest, and
 * collecting the reward pays out, clears the quest and re-renders.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestsPanelController : PanelNavigator {
	[SerializeField]
	private GameObject noQuestObject;
	[SerializeField]
	private GameObject questObject;

	[SerializeField]
	private Text questName;
	[SerializeField]
	private Text questReward;
	[SerializeField]
	private Text questProgress;
	[SerializeField]
	private Text questDescription;
	[SerializeField]
	private Text timerText;
	[SerializeField]
	private AudioSource engineSound;

	public GameObject newQuestButton;

	protected override void Start () {
		base.Start();
		// Removed again in OnDestroy, so a destroyed panel stops receiving new-quest events.
		Singleton<GlobalCallbacksManager>.Instance.onNewQuest += render;
		engineSound.mute = !Singleton<mAudioManager>.Instance.isSfxEnabled();
		render();
		Singleton<GlobalCallbacksManager>.Instance.questPanelOpened();
		checkVideoAd();
	}

	private void OnDestroy(){
		Singleton<GlobalCallbacksManager>.Instance.onNewQuest -= render;
	}

	/// <summary>
	/// The string parameter lets render subscribe to onNewQuest. Rendering reads QuestsManager
	/// instead.
	/// </summary>
	private void render(string questName = ""){
		if(Singleton<QuestsManager>.Instance.hasQuest()){
			displayQuest(Singleton<QuestsManager>.Instance.getCurrentQuest());
			questObject.SetActive(true);
			noQuestObject.SetActive(false);
			if(Singleton<QuestsManager>.Instance.getCurrentQuest().isCompleted()){
				GetComponent<Animator>().SetTrigger("completed");
			}
		}else{
			questObject.SetActive(false);
			noQuestObject.SetActive(true);
		}
	}

	private void displayQuest(Quest quest){
		questName.text = quest.getName();
		questReward.text = string.Empty + quest.getReward();
		questProgress.text = quest.getCurrentProgress() + "/" + quest.getMaxProgress();
		questDescription.text = quest.getDescription();
		// The first display of a quest fires the newQuest trigger and marks it viewed, which also
		// starts its tracking.
		if(!Singleton<QuestsManager>.Instance.isQuestViewed()){
			GetComponent<Animator>().SetTrigger("newQuest");
			Singleton<QuestsManager>.Instance.setQuestViewed();
		}
	}

	protected override void Update(){
		base.Update();
		if(!Singleton<QuestsManager>.Instance.hasQuest()){
			// Formats the time as HH:MM:SS with zero padding, so 3725 seconds gives 01:02:05.
			// Hours are not wrapped.
			int seconds = Singleton<QuestsManager>.Instance.getSecondsToNextQuest();
			string minutes = (seconds/60 % 60) + string.Empty;
			if(minutes.Length < 2){
				minutes = "0" + minutes;
			}
			string hours = (seconds / 60 / 60) + string.Empty;
			if(hours.Length < 2){
				hours = "0" + hours;
			}
			seconds %= 60;
			timerText.text = hours + ":" + minutes + ":" + (seconds > 9 ? (string.Empty + seconds) : "0" + seconds);
		}
	}

	public void newQuestVideo(){
		Singleton<mAdsManager>.Instance.showActionIncentivizedVideoAd(newQuest);
	}

	private void newQuest(){
		if(Singleton<QuestsManager>.Instance.getCurrentQuest() != null){
			Singleton<GlobalCallbacksManager>.Instance.questSkipped(Singleton<QuestsManager>.Instance.getCurrentQuest().getName());
		}
		Singleton<QuestsManager>.Instance.newQuest(false);
		checkVideoAd();
		// Availability is checked now and again after 2.5 and 6 seconds to update the video
		// button.
		Invoker.InvokeDelayed(checkVideoAd, 2.5f);
		Invoker.InvokeDelayed(checkVideoAd, 6f);
	}

	private void checkVideoAd(){
		if(newQuestButton != null){
			newQuestButton.SetActive(Singleton<mAdsManager>.Instance.canShowActionIncetivizedVideoAd());
		}
	}

	public void questRewardCollected(){
		// Pays the reward before questRewardCollected clears the current quest.
		CurrencyManager.AddMoney(Singleton<QuestsManager>.Instance.getCurrentQuest().getReward());
		Singleton<QuestsManager>.Instance.questRewardCollected();
		render();
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.COINS_DROP, 1f);
	}
}
