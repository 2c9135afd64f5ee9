/*
 * On Start, sets the objective label once from the current level's type; a type the switch does
 * not match leaves the label's existing text.
 */
using UnityEngine;
using UnityEngine.UI;

public class mObjectivePanelController : MonoBehaviour {

	[SerializeField]
	Text objectiveText;

	void Start(){
		switch (mCoopLevelsSettings.getCurrentLevelSettings().type){
		case mCoopLevelSettings.LevelType.DEATHMATCH:
			objectiveText.text = "Kill all the enemy clones!";
			break;
		case mCoopLevelSettings.LevelType.DESTROY_MACHINE:
			objectiveText.text = "Destroy the enemy cloning machine!";
			break;
		case mCoopLevelSettings.LevelType.DEFEND_MACHINE:
			objectiveText.text = "Defend the cloning machine!";
			break;
		case mCoopLevelSettings.LevelType.BOSS_FIGHT:
			objectiveText.text = "Defeat the boss!";
			break;
		}
	}
}
