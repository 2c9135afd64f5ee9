/*
 * Controls the scene's UI through a static instance, showing and hiding the panels for selection,
 * play, pause, disconnection and mission end. The unit control UI is added at runtime and hidden
 * whenever an overlay covers the screen. The static optionsDisplayed flag keeps its value between
 * scene loads, so Start reopens the options panel if it was open.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUiManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. If several instances exist, the last one to wake wins.
    /// </summary>
    public static mUiManager instance;

    private RectTransform unitControl;
    [SerializeField]
    private Color gray, white;

    /// <summary>
    /// Static, so the value set by pausePressed or hideOptions is still there in the next scene.
    /// </summary>
    public static bool optionsDisplayed = false;

    /// <summary>
    /// Set once the player exits or the mission is completed, so that a later disconnection does
    /// not bring up the disconnected panel.
    /// </summary>
    private bool exited = false;

    [SerializeField]
    private mWaitingPanelManager waitingPanel;
    [SerializeField]
    private GameObject buyPanel;
    [SerializeField]
    private GameObject[] topPanelGameStatusObjects;
    [SerializeField]
    private Text[] grayWhiteTexts;
    [SerializeField]
    private Image[] grayWhiteImages;
    [SerializeField]
    private GameObject optionsPanel;
    [SerializeField]
    private GameObject disconnectedPanel, synchronizingPanel, restartingPanel;
    [SerializeField]
    private mDefendMissionTimerController defendingTimer;
    [SerializeField]
    private GameObject missionFailedPanel;
    [SerializeField]
    private Text missionFailedReason;
    [SerializeField]
    private GameObject objectivePanel;
    [SerializeField]
    private mMissionCompletedDialogController missionCompletedPanel;

    private void Awake()
    {
        instance = this;

        // Texts and images start white. setPreviewMode and setPlayMode switch them to gray.
        foreach (Text txt in grayWhiteTexts)
        {
            txt.color = white;
        }
        foreach (Image img in grayWhiteImages)
        {
            img.color = white;
        }

        // The defending timer stays hidden until setPlayMode shows it.
        defendingTimer.hide(true);
    }
    private void Start()
    {
        if(mUiManager.optionsDisplayed == true)
        {
            pausePressed();
        }
    }

    public void showDisconnectedPanel()
    {
        if (!exited)
        {
            disconnectedPanel.SetActive(true);
            showUnitControl(false);
        }
    }

    public void addUnitControlUI(RectTransform rect)
    {
        unitControl = rect;
        // With false as the second argument, the object keeps its local values. The lines below
        // then reset its scale and put its edges on its anchors.
        rect.SetParent(GetComponent<RectTransform>(), false);
        rect.localScale = new Vector3(1, 1, 1);
        rect.offsetMax = new Vector2(0, 0);
        rect.offsetMin = new Vector2(0, 0);
        // If options are already open when the control UI arrives, the control UI starts hidden.
        if (optionsPanel.activeInHierarchy)
        {
            showUnitControl(false);
        }
    }
    public void showUnitControl(bool show)
    {
        // unitControl stays null until addUnitControlUI has run, so calls made before then do
        // nothing.
        if (unitControl != null)
        {
            unitControl.gameObject.SetActive(show);
        }
    }
    public UnitUIManager getUnitControl()
    {
        // Has no null check, so it must only be called after addUnitControlUI.
        return unitControl.gameObject.GetComponent<UnitUIManager>();
    }
    public void setPreviewMode()
    {
        buyPanel.SetActive(false);
        waitingPanel.gameObject.SetActive(false);
        foreach(GameObject obj in topPanelGameStatusObjects)
        {
            obj.SetActive(false);
        }
        foreach (Text txt in grayWhiteTexts)
        {
            txt.color = gray;
        }
        foreach (Image img in grayWhiteImages)
        {
            img.color = gray;
        }
        defendingTimer.hide(true);
    }

    public void showMissionFailedPanel(string reason)
    {
        showUnitControl(false);
        missionFailedPanel.SetActive(true);
        missionFailedReason.text = reason;
    }

    public void showObjective()
    {
        objectivePanel.SetActive(true);
        // The panel is activated first so that its animator can run the showing transition.
        objectivePanel.GetComponent<Animator>().SetBool("showing", true);
    }

    public void hideObjective()
    {
        // Leaves the panel active and lets its animator hide it.
        objectivePanel.GetComponent<Animator>().SetBool("showing", false);
    }

    public void showMissionCompletedPanel(float time, int clonesUsed)
    {
        // Marks the game as exited so that a disconnection after the win does not show its panel.
        exited = true;
        showUnitControl(false);
        missionCompletedPanel.setup(time, clonesUsed);
    }

    public void showSynchronizingPanel()
    {
        synchronizingPanel.SetActive(true);
    }

    public void showRestartingPanel()
    {
        restartingPanel.SetActive(true);
    }

    public void setPlayMode()
    {
        waitingPanel.gameObject.SetActive(false);
        foreach (Text txt in grayWhiteTexts)
        {
            txt.color = gray;
        }
        foreach (Image img in grayWhiteImages)
        {
            img.color = gray;
        }
        defendingTimer.hide(false);
    }

    public void showWaitingForOtherPlayerSelection()
    {
        waitingPanel.GetComponent<Animator>().SetBool("waiting", true);
    }

    public void exitPressed()
    {
        exited = true;
        // exited is set before exiting so that the disconnection caused by leaving does not show
        // the disconnected panel.
        mGameController.instance.exit();
    }

    public void restartPressed()
    {
        mCoopGameController.getInstance().restart();
    }

    public void showDefendingTime(float time)
    {
        defendingTimer.setTimer(time);
    }

    public void pausePressed()
    {
        // The flag is set here so that a scene reload reopens the panel.
        mUiManager.optionsDisplayed = true;
        optionsPanel.SetActive(true);
        showUnitControl(false);
    }

    public void hideOptions()
    {
        mUiManager.optionsDisplayed = false;
        optionsPanel.SetActive(false);
        // Closing the options always shows the control UI again, if there is one.
        showUnitControl(true);
    }
}
