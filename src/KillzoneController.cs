/*
 * Deals 999999 damage to anything with a health counter that enters this trigger.
 */
using UnityEngine;

public class KillzoneController : MonoBehaviour
{

	void OnTriggerEnter2D(Collider2D other ) {

		newHealthCounter counter = other.gameObject.GetComponent<newHealthCounter>();
		if (counter != null)
		{
			counter.getHit(999999);
		}
	}
}
