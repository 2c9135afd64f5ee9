/*
 * A flying spawn machine that appears only from the second round on. flyRoutine drops it from
 * startHeight to spawnHeight and starts the spawn routine alongside. It then wobbles, climbs ten
 * units above startHeight, fades the rotor sound and deactivates itself. The spawn routine fades
 * its sound in, waits a time based on the clone count from startCloning, spawns the player clone
 * and fades out. currentSpeed is shared by every motion phase, so each phase starts from the speed
 * the last one ended with.
 */
using System.Collections;
using UnityEngine;

public class FlyingSpawnMachineController : SpawnMachineController {

    [SerializeField] private float spawnHeight;
    [SerializeField] private float startHeight;
    [SerializeField] private float flyingYSpeed;
    [SerializeField] private AudioSource spawningSound;
    [SerializeField] private AudioSource heliSound;
    [SerializeField] private ParticleSystem spawningSmoke;

    private float currentSpeed;
    private int cloneCount;
    
    [SerializeField] private int wobbleCycles = 3;

    void Start () {
        if (SingleplayerGameController.getInstance().getCurrentRound() > 1) {
            StartCoroutine(flyRoutine());
        }
        else {
            gameObject.SetActive(false);
        }
			
	}

    IEnumerator flyRoutine() {

        transform.position = new Vector3(transform.position.x, startHeight);

        yield return new WaitForSeconds(0.1f);

        heliSound.enabled = true;
        yield return descendToSpawnPosition();

        // Not yielded, so spawning runs alongside the wobble and climb. Deactivating the object at
        // the end also stops this coroutine if it is still running.
        StartCoroutine(spawnRoutine());

        yield return wobble(wobbleCycles);

        yield return ascendToStartPosition();

        // Volume falls 0.05 per second, so a full volume of 1 takes 20 seconds.
        while (heliSound.volume > 0) {
            yield return null;
            heliSound.volume -= Time.deltaTime / 20;
        }

        gameObject.SetActive(false);
    }

    IEnumerator spawnRoutine()
    {
        var smoke = spawningSmoke.emission;
        smoke.enabled = true;

        // Volume rises 0.1 per second, about 1.4 s from silence to 0.14.
        while (spawningSound.volume < 0.14f) {
            yield return null;
            spawningSound.volume += Time.deltaTime / 10;
        }
        
        // cloneCount is read when this wait starts, after the fade-in, so startCloning must run
        // before then.
        yield return new WaitForSeconds(0.2f + getCloningTime(cloneCount) + 0.1f);
        
        spawnPlayerClone();
        

        while (spawningSound.volume > 0) {
            yield return null;
            spawningSound.volume -= Time.deltaTime / 20;
        }

        smoke.enabled = false;
    }

    public override void startCloning(int unitId, int clones) {
        this.unitId = unitId;
        cloneCount = clones;
    }
    
    IEnumerator descendToSpawnPosition() {
        while (transform.position.y > spawnHeight)
        {
            yield return new WaitForFixedUpdate();

            // Accelerates downward at 2 units/s², capped at flyingYSpeed.
            if (currentSpeed > -flyingYSpeed)
                currentSpeed -= Time.fixedDeltaTime * 2;

            if (currentSpeed < -flyingYSpeed)
                currentSpeed = -flyingYSpeed;

            transform.position = new Vector3(transform.position.x, transform.position.y + currentSpeed * Time.fixedDeltaTime);
        }
    }

    IEnumerator ascendToStartPosition()
    {
        while (transform.position.y < startHeight + 10)
        {
            yield return new WaitForFixedUpdate();

            if (currentSpeed < flyingYSpeed * 2)
                currentSpeed += Time.fixedDeltaTime * 2;

            if (currentSpeed > flyingYSpeed)
                currentSpeed = flyingYSpeed;

            transform.position = new Vector3(transform.position.x, transform.position.y + currentSpeed * Time.fixedDeltaTime);
        }
    }

    IEnumerator wobble(int cycles)
    {
        // Each cycle accelerates up at 1 unit/s² to flyingYSpeed/5, then back down to its
        // negative. With flyingYSpeed 5 and the descent speed carried over, the first rise goes
        // from -5 to 1 in 6 s. Each later swing between -1 and 1 takes 2 s.
        int i = 0;
        while (i < cycles) {
            i++;

            while (currentSpeed < flyingYSpeed / 5) {
                yield return new WaitForFixedUpdate();

                currentSpeed += Time.fixedDeltaTime;

                transform.position = new Vector3(transform.position.x, transform.position.y + currentSpeed * Time.fixedDeltaTime);
            }

            while (currentSpeed > -flyingYSpeed / 5) {
                yield return new WaitForFixedUpdate();

                currentSpeed -= Time.fixedDeltaTime;

                transform.position = new Vector3(transform.position.x, transform.position.y + currentSpeed * Time.fixedDeltaTime);
            } 
        }
    }
}
