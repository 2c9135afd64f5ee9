/*
 * Shows the countdown for a defend mission from the round time. When it runs out, the host reports
 * a win and the component stops updating.
 */
using UnityEngine.UI;
using UnityEngine;

public class mDefendMissionTimerController : MonoBehaviour {

	private float defendTime;
	[SerializeField]
	private Text text;

	public void setTimer(float defendTime) {
		this.defendTime = defendTime;
		gameObject.SetActive (true);
	}

	public void hide(bool hide) {
		// Setting the x scale to 0 hides the timer without deactivating it, so Update keeps
		// counting.
		transform.localScale = new Vector3 (hide ? 0 : 1, 1, 1);
	}

	void Update () {
		float remaining = defendTime - mGameTimeController.instance.getCurrentRoundTime ();
		// The cast truncates toward zero. For example, 0.6 seconds left becomes 0, which setText
		// shows as 0:01, so the text reads 0:00 only once remaining goes negative.
		setText ((int)remaining);
		if (remaining < 0) {
			text.text = "0:00";
            if (ConnectionController.getInstance().isHost()) {
                ((mCoopGameController)mGameController.instance).gameWon(mGameTimeController.instance.getCurrentMissionTime());
            }
			enabled = false;
		}
	}

	private void setText(int seconds) {
		if (seconds == 0) {
			seconds = 1;
		}
		// For example, 75 becomes minutes 1 and seconds 15, shown "1:15"; 5 pads to "0:05".
		int minutes = seconds / 60;
		seconds %= 60;
		string secondsText = string.Empty + seconds;
		while (secondsText.Length < 2) {
			secondsText = "0" + secondsText;
		}
		text.text = minutes + ":" + secondsText;
	}
}
