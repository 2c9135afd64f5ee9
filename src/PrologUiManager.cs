/*
 * Prolog-scene UI that pauses, resumes, restarts and exits through PrologGameController, hiding
 * the unit control while paused or after completion.
 */
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PrologUiManager : BaseUiManager
{
    [SerializeField]
    private GameObject pausePanel;
    [SerializeField]
    private MissionCompletedDialogController completedPanel;

    /// <summary>
    /// Set once the mission is completed, after which pause does nothing.
    /// </summary>
    private bool exited;

    public static PrologUiManager getInstance()
    {
        return(PrologUiManager)instance;
    }

    public override bool supportsDroppingBlueCoins()
    {
        // Blue coins are not dropped in the prolog.
        return false;
    }

    public void pause()
    {
        if (exited)
        {
            return;
        }

        // The unit control is hidden before the pause panel opens and is restored by resume.
        showUnitControl(false);
        pausePanel.SetActive(true);
        PrologGameController.getInstance().pauseGame();
    }

    public void completed(float time, int clonesUsed)
    {
        exited = true;
        showUnitControl(false);
        completedPanel.setup(time, clonesUsed);
    }

    public void resume()
    {
        showUnitControl(true);
        pausePanel.SetActive(false);
        PrologGameController.getInstance().resumeGame();
    }

    public void restart()
    {
        PrologGameController.getInstance().restartMission();
    }

    public void exit()
    {
        PrologGameController.getInstance().exit();
    }
}
