/*
 * Spawns one unit at a serialized spawn point for display, with its ShootableTarget disabled, and
 * forwards round and mission lifecycle messages to components on the same object.
 */
using UnityEngine;

public class ShowroomController : MonoBehaviour {
	public static ShowroomController instance;
	public static int unitId = 1;
	[SerializeField]
	private Transform spawnPlace;
	[HideInInspector]
	public GameObject unit;

	
	private void Awake () {
		instance=this;
		// DontRequireReceiver keeps these calls from erroring when no component handles them.
		instance.gameObject.SendMessage("RoundAwake",SendMessageOptions.DontRequireReceiver);
		instance.gameObject.SendMessage("MissionAwake",SendMessageOptions.DontRequireReceiver);
	}
	
	private void Start () {
		instance.gameObject.SendMessage("RoundStart",SendMessageOptions.DontRequireReceiver);

		// An id of 69 spawns the current hero from user progress, and any other id is looked up in
		// UnitsSettings.
		if(unitId==69){
			unit=Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().spawn(spawnPlace);
		}else{
			unit=UnitsSettings.getUnit(unitId).unit.spawn(spawnPlace);
		}
		unit.GetComponent<ShootableTarget>().enabled=false;
	}

	public virtual void exit(){
		Singleton<SceneTransitionManager>.Instance.goToScene(2, null);
	}
}
