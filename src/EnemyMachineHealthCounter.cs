/*
 * After each hit, makes the machine's Frederico flee once health is at or below half.
 */
using UnityEngine;

public class EnemyMachineHealthCounter : EnemyHealthCounter
{
	public override void getHit (float damage) {
		base.getHit (damage);
		if (maxHealth / 2 >= currentHealth) {
			GetComponent<EnemyDestroyableMachineController> ().fredericoFlee ();
		}
	}


}
