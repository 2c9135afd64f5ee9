/*
 * Flies the spawn machine along x and ties the clone button to its position. From flightStart it
 * moves machineFlySpeed units per second of physics steps. Past spawnStart the button appears, and
 * at flightEnd the button press is made for the player if they have not spawned. The machine then
 * climbs away and is destroyed. On round 2, story cards run first with audio muted and time
 * frozen.
 */
using UnityEngine;
using System.Collections;

public class AirdropController : MonoBehaviour {
	public static AirdropController instance;
	[SerializeField]
	private GameObject spawnMachine;
	[SerializeField]
	private float machineFlySpeed;
	[SerializeField]
	private float flightStart;
	[SerializeField]
	private float flightEnd;
	[SerializeField]
	private float spawnStart;
	[SerializeField]
	private CardTipController[] storyCards;

	private bool spawned;

	private void Awake(){
		instance = this;
	}

	private void Start () {
		if(SingleplayerGameController.getInstance().getCurrentRound() == 2){
			StartCoroutine(storyRoutine());
		}else{
			StartCoroutine(flyAndSpawnRoutine());
		}
	}

	private IEnumerator storyRoutine(){
		float prevolume = AudioListener.volume;
		AudioListener.volume = 0f;
		// This wait uses scaled time, so it must finish before timeScale is set to zero, or it
		// would never end.
		yield return new WaitForSeconds(1f);
		Time.timeScale = 0f;
		CardTipsController.showTips(storyCards, () => {
			Time.timeScale = 1f;
			AudioListener.volume = prevolume;
			StartCoroutine(flyAndSpawnRoutine());
		});
	}

	private IEnumerator flyAndSpawnRoutine(){
		spawnMachine.transform.position = new Vector3(flightStart, spawnMachine.transform.position.y);
		UiManager.getInstance().hideInfo(true);
		while(spawnMachine.transform.position.x < spawnStart){
			yield return new WaitForFixedUpdate();
			spawnMachine.transform.position = new Vector3(spawnMachine.transform.position.x + Time.fixedDeltaTime * machineFlySpeed, spawnMachine.transform.position.y);
		}
		UiManager.getInstance().showCloneButton(true);
		while(spawnMachine.transform.position.x < flightEnd){
			yield return new WaitForFixedUpdate();
			spawnMachine.transform.position = new Vector3(spawnMachine.transform.position.x + Time.fixedDeltaTime * machineFlySpeed, spawnMachine.transform.position.y);
		}
		if(!spawned){
			UiManager.getInstance().cloneButtonPressed();
		}
		// After flightEnd the machine keeps going at 70% speed and rises 2 units per second for
		// another 100 units of x.
		while(spawnMachine.transform.position.x < flightEnd + 100){
			yield return new WaitForFixedUpdate();
			spawnMachine.transform.position = new Vector3(spawnMachine.transform.position.x + Time.fixedDeltaTime * machineFlySpeed * 0.7f
				, spawnMachine.transform.position.y + Time.fixedDeltaTime * 2);
		}
		Destroy(spawnMachine);
	}

	/// <summary>
	/// Called through the static instance. It records the spawn so the forced press at flightEnd is
	/// skipped.
	/// </summary>
	public void playerSpawned(){
		spawned = true;
		UiManager.getInstance().showCloneButton(false);
		UiManager.getInstance().hideInfo(false);
	}
}
