/*
 * Counts a defend mission down once per second in scaled time, shows the rest as minutes:seconds,
 * and reports the game as won at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DefendMissionTimerController : MonoBehaviour {

    [SerializeField] private Text text;

    public void setTimer(float defendTime)
    {
        gameObject.SetActive(true);
        StartCoroutine(timerRoutine(defendTime));
    }

	/// <summary>
	/// Hides by scaling x to 0 instead of deactivating, so the countdown coroutine keeps running.
	/// </summary>
	public void hide(bool hide)
	{
		transform.localScale = new Vector3(hide ? 0 : 1, 1, 1);
	}

	IEnumerator timerRoutine(float time) {
        // The time is truncated, so 90.7 becomes 90 and shows as 1:30.
        int timeLeft = (int)time;
        
        setText(timeLeft);

        while (timeLeft > 0) {
            yield return new WaitForSeconds(1);
			timeLeft--;
            setText(timeLeft);
        }
        
         text.text = "0:00";

        newGameController.instance.gameWon();
    }

    void setText(int seconds)
    {
        // Zero is shown as 0:01, so only the routine's last step writes 0:00; seconds are padded,
        // so 65 reads 1:05.
        if (seconds == 0)
            seconds = 1;

        int minutes = seconds / 60;
        seconds %= 60;

        string secondsString = string.Empty + seconds;
        while (secondsString.Length < 2)
            secondsString = "0" + secondsString;

        text.text = minutes + ":" + secondsString;
    }
}
