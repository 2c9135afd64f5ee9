/*
 * Plays the first round's opening scene, and on later rounds jumps straight to the state that
 * scene leaves behind. Both paths end by calling driverEntered on the driverless stage: true after
 * the cinematic, false when it is skipped. The cinematic hides the gameplay objects and shows
 * story cards with time frozen. It then scripts a run and jump for the frederico object and waits
 * for the level preview.
 */
using System.Collections;
using UnityEngine;

public class ContraptionCinematicsController : MonoBehaviour {

    public static ContraptionCinematicsController instance;

    [SerializeField] private FredericoController frederico;
    [SerializeField] private float fredericoJumpPosition;
    [SerializeField] private GameObject[] gameplayObjects;
    [SerializeField] private EnemySpawnMachineController enemySpawnMachine;
    [SerializeField] private CardTipController[] storyCards;
    

    private void Awake() {
        instance = this;
    }

    void Start () {
        if (SingleplayerGameController.getInstance().getCurrentRound() == 1) {
            StartCoroutine(cinematicRoutine());
        }
        else {
            StartCoroutine(afterCinematicRoutine());
        }
            
    }

    IEnumerator afterCinematicRoutine()
    {
        foreach (GameObject go in gameplayObjects)
            go.SetActive(true);

        // Advances the machine past its pending clone, then stops its coroutines, so no enemy
        // appears until continueSpawningEnemies is called.
        enemySpawnMachine.skipCurrentClone();
        stopSpawningEnemies();

        CameraController.instance.transform.position = new Vector3(-9999, CameraController.instance.transform.position.y, 0);
        Destroy(frederico.gameObject);
        // Destroy takes effect at the end of the frame, so waiting one frame lets the frederico
        // object be gone before the stage hears that the driver entered.
        yield return null;
        ContraptionDriverlessStage.instance.driverEntered(false);
    }

    public void stopSpawningEnemies()
    {
        enemySpawnMachine.stopSpawning();
    }

    public void continueSpawningEnemies()
    {
        enemySpawnMachine.continueSpawning();
    }

    IEnumerator cinematicRoutine() {

        foreach (GameObject go in gameplayObjects)
            go.SetActive(false);

        yield return new WaitForSeconds(0.75f);

        Time.timeScale = 0;

        // Scaled WaitForSeconds stalls while timeScale is 0, so the next wait only starts counting
        // once the cards close and the callback restores time.
        CardTipsController.showTips(storyCards, () => {
            Time.timeScale = 1;
        });

        yield return new WaitForSeconds(1);

        frederico.startMachine();

        yield return new WaitForSeconds(1);

        enemySpawnMachine.gameObject.GetComponent<Animator>().SetBool("cloning", true);

        yield return new WaitForSeconds(1);

        frederico.gameObject.GetComponent<Animator>().SetBool("running", true);
        frederico.gameObject.GetComponent<UnitRotator>().setFacingRight(false);
        frederico.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-5.0f, 0);

        // Polls each frame until he moves left past fredericoJumpPosition; he is then launched up
        // and left and tracked until he falls below y -2.
        while (frederico.gameObject.transform.position.x > fredericoJumpPosition)
            yield return null;

        enemySpawnMachine.gameObject.GetComponent<Animator>().SetBool("cloning", false);

        frederico.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-6.0f, 26.0f);

        while (frederico.gameObject.transform.position.y > -2.0f)
            yield return null;

        Destroy(frederico.gameObject);

        ContraptionDriverlessStage.instance.driverEntered(true);

        yield return new WaitForSeconds(2);

        // Set by the preview's callback; the loop below holds the routine until then.
        bool previewEnded = false;

        LevelPreviewController.instance.showPreview(() => {
            previewEnded = true;
        });

        while (!previewEnded)
            yield return null;

        SingleplayerGameController.getInstance().previewEnded();
    }
}
