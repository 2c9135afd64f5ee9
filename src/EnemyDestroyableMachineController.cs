/*
 * Registers the machine with the victory conditions on start. On death it hides the health bar,
 * plays the destroyed animation, stops any spawning and reports its destruction one second later.
 * Frederico flees once, on a new shoot target or a direct request.
 */
using UnityEngine;

public class EnemyDestroyableMachineController : MonoBehaviour, Dieable, NewShootTargetListener
{
	[SerializeField]
	
	private Animator animator;
	
	[SerializeField]
	private GameObject healthBar;
	
	[SerializeField]
	private FredericoController frederico;
	
	private void Start () {
		VictoryConditions.instance.registerEnemyMachine ();
	}
	
	public void onDie () {
		healthBar.SetActive (false);
		Invoke ("end", 1.0f);
		if (animator != null) {
			animator.enabled = true;
			animator.SetBool ("destroyed", true);
			
			if (animator.gameObject.GetComponent <EnemySpawnMachineController> () != null) {
				animator.gameObject.GetComponent <EnemySpawnMachineController> ().stopSpawning ();
			}
		}
	}
	
	public void onDieFinal () {
		GetComponent<Collider2D>().enabled = false;
	}
	
	public void newTarget (ShootableTarget target) {
		fredericoFlee();
	}
	
	public void fredericoFlee() {
		if (frederico != null) {
			frederico.flee ();
			frederico = null;
		}
	}

	private void end () {
		VictoryConditions.instance.enemyCloningMachineDestroyed ();
	}
}
