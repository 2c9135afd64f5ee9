/*
 * Airdrop variant of the spawn machine. Starting a clone only records the unit and turns on the
 * smoke, a quiet spawning sound and the helicopter sound. Pressing spawn clones the player and
 * then reports it to AirdropController.
 */
using UnityEngine;

public class AirDropSpawnMachineController : SpawnMachineController {
	[SerializeField]
	private AudioSource spawningSound;
	[SerializeField]
	private AudioSource heliSound;
	[SerializeField]
	private ParticleSystem spawningSmoke;

	public override void startCloning(int unitId, int clones){
		this.unitId = unitId;
		ParticleSystem.EmissionModule em = spawningSmoke.emission;
		em.enabled = true;
		spawningSound.volume = 0.03f;
		heliSound.enabled = true;
	}

	public override void spawnButtonPressed(){
		spawnPlayerClone();
		AirdropController.instance.playerSpawned();
	}
}
