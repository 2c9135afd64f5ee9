/*
 * A dropped medkit heals every player health counter inside its trigger on each physics step, and
 * destroys the whole kit once its duration runs out. The duration bar's x scale shows the fraction
 * of time remaining.
 */
using UnityEngine;
using System.Collections.Generic;

public class mMedkitController : MonoBehaviour
{

	// Private fields

	[SerializeField]
	private float healingPerSecond;

	[SerializeField]
	private float duration;
	private float currentDuration;

	[SerializeField]
	private GameObject durationBar;

	[SerializeField]
	private GameObject wholeKit;

	private List<mPlayerHealthCounter> enteredHeatlhCounters = new List<mPlayerHealthCounter>();



	private void Awake()
	{
		currentDuration = duration;
	}



	// Methods 

	private void FixedUpdate()
	{
		currentDuration -= Time.fixedDeltaTime;
		// For example, 3 s left of a 10 s kit scales the bar to 0.3.
		durationBar.transform.localScale = new Vector3(currentDuration / duration, 1, 1);
		if (currentDuration < 0)
			Destroy(wholeKit);

		foreach (mPlayerHealthCounter player in enteredHeatlhCounters)
		{
			// Skips counters whose objects were destroyed while inside; each step heals the
			// per-second rate times the step length.
			if (player != null)
				player.heal(healingPerSecond * Time.fixedDeltaTime);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		mPlayerHealthCounter playerHealthCounter = other.gameObject.GetComponent<mPlayerHealthCounter>();
		if (playerHealthCounter!= null)
		{
			enteredHeatlhCounters.Add(playerHealthCounter);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		mPlayerHealthCounter playerHealthCounter = other.gameObject.GetComponent<mPlayerHealthCounter>();
		if (playerHealthCounter!= null)
		{
			enteredHeatlhCounters.Remove(playerHealthCounter);
		}
	}
}
