/*
 * Quest asset that counts kills of one unit id in both coop and singleplayer. It listens to both
 * kill events only while tracked.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Kill", menuName = "Quest/Specific enemy kill")]
public class SpecificEnemyKilledQuest : Quest {
	[SerializeField]
	private int enemyUnitId;

	public override void startTracking(System.Action onQuestCompleted){
		base.startTracking(onQuestCompleted);
		Singleton<GlobalCallbacksManager>.Instance.onCoopEnemyKilled += enemyKilled;
		Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled += enemyKilled;
	}

	public override void stopTracking(){
		base.stopTracking();
		Singleton<GlobalCallbacksManager>.Instance.onCoopEnemyKilled -= enemyKilled;
		Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled -= enemyKilled;
	}

	private void enemyKilled(int id){
		// Kills of other unit ids are ignored. Each matching kill adds one progress step through
		// the base class.
		if(id == enemyUnitId){
			incrementProgress();
		}
	}
}
