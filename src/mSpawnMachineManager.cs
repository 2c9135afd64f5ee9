using UnityEngine;

public class mSpawnMachineManager : MonoBehaviour {

	public static mSpawnMachineManager instance;

	int unitId;
	int unitId2;

	[SerializeField]
	GameObject spawnPlace;

	void Awake (){
		instance = this;
	}

	public void startCloning (int unitId, int unitId2, int clones){
		this.unitId = unitId;
		this.unitId2 = unitId2;

		GetComponent<Animator>().SetTrigger("start");

		Invoke ("stopCloning", getCloningTime(clones));
		Invoke ("spawnPlayerClone",getCloningTime(clones)+.1f);
		Invoke ("spawnCoplayerClone",getCloningTime(clones)+.9f);
	}
	public void startCloning (int clones){
		GetComponent<Animator>().SetTrigger("start");

		Invoke ("stopCloning", getCloningTime(clones));
	}
	void spawnPlayerClone(){
		mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSpawn(unitId,true),true);
	}
	void spawnCoplayerClone(){
		mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSpawn(unitId2,false),true);
	}
	void stopCloning (){
		GetComponent<Animator>().SetBool("end",true);
	}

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
