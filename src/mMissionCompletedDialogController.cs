/*
 * Fills the mission completed dialog: a highscore message, the coins earned, stars from clone
 * thresholds, and the player's money before and after the award, which a later call animates.
 */
using UnityEngine;
using UnityEngine.UI;

public class mMissionCompletedDialogController : MonoBehaviour
{
    [SerializeField]
	Text clonesUsedText;
	[SerializeField]
	Text coinsText;
    
    [SerializeField]
    GameObject star1;
    [SerializeField]
    GameObject star2;
    [SerializeField]
    GameObject star3;

	[SerializeField]
	Text currentCoinsText;

	[SerializeField]
	GameObject coinsDrop;
    
	[SerializeField]
	Text messageText;

    int startingMoney;

    public void setup(float time, int clonesUsed){
        gameObject.SetActive(true);
        // The record is read before trackLevelCompleted is called. A record of 0 counts as no
        // record, so a first completion is always a new highscore.
        bool newHighscore = mCoopLevelsProgressManager.getClonesRecord(MainSceneManager.getCurrentBuildIndex()) == 0 || mCoopLevelsProgressManager.getClonesRecord(MainSceneManager.getCurrentBuildIndex()) > clonesUsed;
        if (newHighscore){
            messageText.text = "New highscore!";
        } else{
            messageText.text = "Good job!";
        }

        int coins = mCoopLevelsProgressManager.trackLevelCompleted(MainSceneManager.getCurrentBuildIndex(), clonesUsed);
        if (coins == 0){
        	coinsDrop.transform.localScale = new Vector2(0,0);
        }

        clonesUsedText.text = string.Empty + clonesUsed;
        coinsText.text = string.Empty + coins;

        // With threeStarsCloneCount 3 and twoStarsCloneCount 5, using 4 clones hides star3, and
        // using 6 clones hides both star3 and star2.
        int starCount = 3;
        if (clonesUsed > mCoopLevelsSettings.getCurrentLevelSettings().threeStarsCloneCount){
            star3.SetActive(false);
            starCount = 2;
        }
        if (clonesUsed > mCoopLevelsSettings.getCurrentLevelSettings().twoStarsCloneCount){
            star2.SetActive(false);
            starCount = 1;
        }

        currentCoinsText.text = string.Empty + CurrencyManager.GetCurrentMoney();
        // Captured before AddMoney so that incrementCurrentCoinsText can count up from the old
        // balance, which means setup must run first.
        startingMoney = CurrencyManager.GetCurrentMoney();
		CurrencyManager.AddMoney(coins);
        Singleton<mSfxManager>.Instance.playClip (mSfxClip.LEVEL_COMPLETED, 1f);
    }

	public void incrementCurrentCoinsText (){
		currentCoinsText.gameObject.GetComponent<NumberTextIncrementer>().incrementText(startingMoney, CurrencyManager.GetCurrentMoney(),3);
	}

	string getTimeString (float time){
		//transform to time values
		int timeInt = (int)time;
		// 125.7 seconds truncates to 125, giving 2 minutes and 5 seconds, shown as 2:05.
		int mins = timeInt / 60;
		timeInt %= 60;
		//we need to add zero if seconds are less then 10
		if (timeInt < 10)
		{
			return (mins + ":0" + timeInt);
		}
		//normal situation
		return(mins + ":" + timeInt);
	}
}
