/*
 * Sets the camera and runs the intro on the first round. It waits four seconds at x 150, freezes
 * time for the story cards, waits four more seconds after they close, then runs the level preview
 * and reports its end. Later rounds just place the camera at x -30.
 */
using System.Collections;
using UnityEngine;

public class TheMachineCinematicsControlle : MonoBehaviour
{
    [SerializeField] private CardTipController[] storyTipCards;

    private void Start()
    {
        if (SingleplayerGameController.getInstance().getCurrentRound() == 1)
            StartCoroutine(cinematicRoutine());
        else
            StartCoroutine(afterCinematicRoutine());
    }

    private IEnumerator afterCinematicRoutine()
    {
        CameraController.instance.transform.position = new Vector3(-30, CameraController.instance.transform.position.y, 0);
        yield return null;
    }

    IEnumerator cinematicRoutine()
    {
        UiManager.getInstance().togglePreviewPanel(true);

        CameraController.instance.transform.position = new Vector3(150, CameraController.instance.transform.position.y, 0);

        yield return new WaitForSeconds(4);
        
        Time.timeScale = 0;
        
        CardTipsController.showTips(storyTipCards, () => {
            Time.timeScale = 1;
        });

        // A scaled wait: it only counts once the card callback restores timeScale.
        yield return new WaitForSeconds(4);

        bool previewEnded = false;

        LevelPreviewController.instance.showPreview(() => {
            previewEnded = true;
        });

        while (!previewEnded)
            yield return null;

        SingleplayerGameController.getInstance().previewEnded();
    }
    
}
