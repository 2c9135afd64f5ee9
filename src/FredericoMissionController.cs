/*
 * Plays the boss mission's intro on the first round. It hides the cinematic-disabled objects,
 * places the camera and shows story cards with time frozen. Then it turns the boss right, pulls
 * the lever, opens every right-side cage, and reports the preview ended seven seconds later. Later
 * rounds start the boss staging and mark the cages as already open.
 */
using System.Collections;
using UnityEngine;

public class FredericoMissionController : MonoBehaviour {

    [SerializeField] private CardTipController[] storyCards;
    [SerializeField] private GameObject[] cinematicDisabledObjects;
    [SerializeField] private Animator rightLever;
    [SerializeField] private EnemyCageController[] rightCages;

    private void Start() {
        if (SingleplayerGameController.getInstance().getCurrentRound() == 1) {
            StartCoroutine(storyRoutine());
        }
        else {
            FredericoBossController.instance.startStaging();
            foreach (EnemyCageController cage in rightCages)
                cage.setGateAlreadyOpened();
        }
    }

    IEnumerator storyRoutine()
    {
        foreach (GameObject go in cinematicDisabledObjects)
            go.SetActive(false);

        GameObject frederico = FredericoBossController.instance.gameObject;
        CameraController.instance.gameObject.transform.position = new Vector3(199, CameraController.instance.gameObject.transform.position.y);

        yield return new WaitForSeconds(1);

        // The scaled waits below stall while timeScale is 0, so the lever sequence continues only
        // after the cards close.
        Time.timeScale = 0;

        CardTipsController.showTips(storyCards, () => {
            Time.timeScale = 1;
        });

        yield return new WaitForSeconds(0.5f);
        frederico.GetComponent<UnitRotator>().setFacingRight(true, UnitRotator.rotatePriority);
        yield return new WaitForSeconds(0.5f);
        frederico.GetComponent<Animator>().SetTrigger("lever");
        yield return new WaitForSeconds(0.35f);
        rightLever.GetComponent<Animator>().SetBool("on", true);
        foreach (EnemyCageController c in rightCages)
            c.openGate();

        yield return new WaitForSeconds(7);

        SingleplayerGameController.getInstance().previewEnded();
    }
}
