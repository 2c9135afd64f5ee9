/*
 * Throws medkits as a special ability. Each use creates one kit at the throw point until the
 * serialized count runs out, and the throw point is hidden after the last kit.
 */
using UnityEngine;

public class MedkitBodyController : HeroBodyController , Speciable {

	[SerializeField]
	private Transform throwPlace;
	[SerializeField]
	private GameObject kitPrefab;
	[SerializeField]
	private float cooldown;
	[SerializeField]
	private int kitCount;

	public void doSpecialAbility()
	{
		if(kitCount > 0){
			spawnKit(throwPlace.position);
		}
	}

	public override void initialiseBody (BodyItem item, GameObject unitObject, GroundChecker groundChecker)
	{
		base.initialiseBody (item, unitObject, groundChecker);
	}

	void spawnKit(Vector3 position){
		GameObject kit = Instantiate(kitPrefab);
		kit.transform.position = position;
		kitCount--;
		if(kitCount == 0){
			throwPlace.gameObject.SetActive(false);
		}
	}

}
