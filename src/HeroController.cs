/*
 * Holds serialized containers for head, body, weapon and legs; Start only looks up the current
 * hero from user progress.
 */
using UnityEngine;

public class HeroController : MonoBehaviour
{


	[SerializeField]
	private GameObject headContainer;
	[SerializeField]
	private GameObject bodyContainer;
	[SerializeField]
	private GameObject weaponContainer;
	[SerializeField]
	private GameObject legsContainer;

	

	// Use this for initialization
	void Start ()
	{
		Hero currentHero = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero();
	}

	
}
