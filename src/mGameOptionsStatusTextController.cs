/*
 * On Start, fills two labels once with the coplayer's nickname and the current level's name; they
 * are not refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class mGameOptionsStatusTextController : MonoBehaviour {

	[SerializeField]
	Text playerNameText;

	[SerializeField]
	Text levelNameText;

	void Start(){
		string playerName = ConnectionController.getInstance().getCoplayer().getNickname();
		string levelName = mCoopLevelsSettings.getCurrentLevelSettings().levelName;

		playerNameText.text = playerName;
		levelNameText.text = levelName;
	}
}
