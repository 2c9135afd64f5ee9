/*
 * Runs the mission-completed dialog. setup records the completion and reads back the coins gained.
 * It hides the stars that were not earned, notes the balance before crediting the coins, and then
 * starts a coroutine that fills the reward area. That coroutine cycles through new unlocks
 * forever, shows a triumph message for three stars, or shows a tip. incrementCurrentCoinsText
 * animates the balance from the saved pre-credit value, so it relies on setup having run first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MissionCompletedDialogController : MonoBehaviour {
	[SerializeField]
	private Text clonesUsedText;
	[SerializeField]
	private Text coinsEarnedText;
	[SerializeField]
	private GameObject star1;
	[SerializeField]
	private GameObject star2;
	[SerializeField]
	private GameObject star3;
	[SerializeField]
	private Text currentCoinsText;
	[SerializeField]
	private GameObject coinsDrop;
	[SerializeField]
	private Image[] rewardImages;
	[SerializeField]
	private Text rewardText;
	[SerializeField]
	private Sprite triumphIcon;
	
	/// <summary>
	/// Balance read just before coinsGained is credited; it is the start value for the coin
	/// count-up animation.
	/// </summary>
	private int startingMoney;
	
	public void setup(float time, int clonesUsed) {
		gameObject.SetActive(true);
		int coinsGained = LevelsProgressManager.trackLevelCompleted(MainSceneManager.getCurrentBuildIndex(), clonesUsed, time);
		if (coinsGained == 0) {
			// Scaling to zero hides the coin drop when the level paid nothing, for example on a
			// replay.
			coinsDrop.transform.localScale = new Vector2(0, 0);
		}
		clonesUsedText.text = "" + clonesUsed;
		coinsEarnedText.text = "" + coinsGained;
		// Stars are removed from three down. With threeStarsCloneCount 3 and twoStarsCloneCount 5,
		// four clones hide star3 (2 stars) and six clones hide star2 as well (1 star). On a
		// single-star level starsGained stays 3, so the reward routine takes the three-star
		// branch.
		int starsGained = 3;
		if (LevelsSettings.getCurrentLevelSettings().singleStarLevel) {
			star1.SetActive (true);
			star2.transform.parent.gameObject.SetActive(false);
			star3.transform.parent.gameObject.SetActive(false);
		} else {
			if (clonesUsed > LevelsSettings.getCurrentLevelSettings().threeStarsCloneCount) {
				star3.SetActive(false);
				starsGained = 2;
			}
			if (clonesUsed > LevelsSettings.getCurrentLevelSettings().twoStarsCloneCount) {
				star2.SetActive (false);
				starsGained = 1;
			}
		}
		
		currentCoinsText.text = "" + CurrencyManager.GetCurrentMoney();
		// Must come before AddMoney so startingMoney is the pre-reward balance.
		startingMoney = CurrencyManager.GetCurrentMoney ();
		CurrencyManager.AddMoney(coinsGained);
		
		Singleton<mSfxManager>.Instance.playClip(mSfxClip.LEVEL_COMPLETED, 1f);
		
		StartCoroutine (showRewardsRoutine(Singleton<mUserProgressManager>.Instance.getCurrentLevelProgress(), starsGained, coinsGained));
	}
	
	private IEnumerator showRewardsRoutine(List<UserProgress> unlocks, int stars, int coins) {
		// Waits one frame before filling the reward area.
		yield return null;
		if (unlocks.Count > 0) {
			// Shows each unlock in turn every 3 seconds and loops until the coroutine is stopped,
			// for example when this object is deactivated. Realtime waits keep the cycle running
			// while Time.timeScale is 0.
			while (true) {
				foreach (UserProgress unlockment in unlocks) {
					rewardText.text = unlockment.getText();
					foreach(Image rewardImage in rewardImages) {
						rewardImage.sprite = unlockment.getImage();
					}
					yield return new WaitForSecondsRealtime(3f);
				}
			}
		} else {
			if (stars == 3) {
				foreach(Image rewardImage in rewardImages) {
					rewardImage.sprite = triumphIcon;
				}
				if (coins == 0) {
					rewardText.text = "You have already collected all rewards!";
				} else {
					rewardText.text = "Good job!";
				}
			} else {
				foreach(Image rewardImage in rewardImages) {
					rewardImage.enabled = false;
				}
				showTip ();
			}
		}
	}
	
	private void showTip() {
		// Each level tip adds 0.25 to the chance of picking a level tip over a common one. One tip
		// gives 0.5, and three or more give at least 1.0, so the level list always wins.
		float commonTipChance = 0.25f + 0.25f * LevelsSettings.getCurrentLevelSettings().levelTips.Length;
		// Zeroing the chance sends any roll above zero to the common tips.
		if (LevelsSettings.getCurrentLevelSettings().levelTips.Length == 0) {
			commonTipChance = 0;
		}
		if (Random.Range (0f, 1f) > commonTipChance) {
			rewardText.text = LevelsSettings.getSettings().getTips()[Random.Range (0, LevelsSettings.getSettings().getTips().Length)];
		} else {
			rewardText.text = LevelsSettings.getCurrentLevelSettings().levelTips[Random.Range (0, LevelsSettings.getCurrentLevelSettings().levelTips.Length)];
		}
	}
	
	public void incrementCurrentCoinsText() {
		if (CurrencyManager.GetCurrentMoney () > startingMoney) {
			Singleton<mSfxManager>.Instance.playClip(mSfxClip.COINS_DROP, 0.1f);
		}
		// Counts the text up from the saved balance to the current one over 3 seconds; the coin
		// sound only plays if the balance actually grew.
		currentCoinsText.gameObject.GetComponent<NumberTextIncrementer>().incrementText(startingMoney, CurrencyManager.GetCurrentMoney (), 3f);
	}
	
	private string getTimeString(float time) {
		// Truncates to whole seconds and pads seconds to two digits, so 125.7 gives "2:05".
		int prevTime = (int)time;
		int seconds, minutes;
		minutes = prevTime/60;
		seconds = prevTime % 60;
		
		if (seconds < 10) {
			return "" + minutes + ":0" + seconds;
		} else {
			return "" + minutes + ":" + seconds;
		}
	}
}
