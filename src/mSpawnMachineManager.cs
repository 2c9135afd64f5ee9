/*
 * Plays the cloning machine animation for a time that grows with the clone count, then requests
 * spawns of both players' units through reliable runnable messages.
 */
using UnityEngine;

public class mSpawnMachineManager : MonoBehaviour {

	public static mSpawnMachineManager instance;

	int playerUnitId;
	int coplayerUnitId;

	[SerializeField]
	GameObject spawnPlace;

	void Awake (){
		instance = this;
	}

	public void startCloning (int playerUnitId, int coplayerUnitId, int clones){
		this.playerUnitId = playerUnitId;
		this.coplayerUnitId = coplayerUnitId;

		GetComponent<Animator>().SetTrigger("start");

		// Invoke looks methods up by string name, so renaming these methods breaks the schedule.
		// The two spawns follow the stop by 0.1 and 0.9 seconds.
		Invoke ("stopCloning", getCloningTime(clones));
		Invoke ("spawnPlayerClone",getCloningTime(clones)+.1f);
		Invoke ("spawnCoplayerClone",getCloningTime(clones)+.9f);
	}
	public void startCloning (int clones){
		GetComponent<Animator>().SetTrigger("start");

		Invoke ("stopCloning", getCloningTime(clones));
	}
	void spawnPlayerClone(){
		mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSpawn(playerUnitId,true),true);
	}
	void spawnCoplayerClone(){
		mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSpawn(coplayerUnitId,false),true);
	}
	void stopCloning (){
		GetComponent<Animator>().SetBool("end",true);
	}

	/// <summary>
	/// The time is 1 + clones^0.7: 0 clones gives 1 second, and 4 clones give about 3.64 seconds.
	/// </summary>
	float getCloningTime(int clones){
		float defaultTime = 1;
		float formulaTime = Mathf.Pow(clones,.7f);
		return defaultTime + formulaTime;
	}

	public Transform getSpawnPlace(){
		return spawnPlace.transform;
	}

	public void spawnAnimEnd(){

	}
}
