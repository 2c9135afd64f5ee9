/*
 * Drives the mission screen on top of BaseUiManager. It switches panels for preview, play, failure
 * and completion, and pauses the game through the options panel. pausePressed saves Time.timeScale
 * and sets it to zero; hideOptions restores it, and both keep the death dialog in step with
 * playerIsDead. The static optionsDisplayed flag outlives this instance, so a new instance reopens
 * the options in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiManager : BaseUiManager {

	public static bool optionsDisplayed = false;
	
	private bool playerIsDead = false;
	
	private float timeScale;
	
	[SerializeField]
	private Color gray;
	
	[SerializeField]
	private Color white;
	
	private bool exited;

    [SerializeField] private GameObject buyPanel;

    [SerializeField] private GameObject[] topPanelGameStatusObjects;

	[SerializeField]
	private GameObject pauseButton;
	
	[SerializeField]
	private GameObject optionsPanel;
	
	[SerializeField]
	private GameObject previewPanel;
	
	[SerializeField]
	private DeathDialogController deathDialog;



	[SerializeField]
	private GameObject cloneButton;

	[SerializeField]
	private DefendMissionTimerController defendingTimer;

	[SerializeField]
	private GameObject missionFailedPanel;

	[SerializeField]
	private Text missionFailedReason;
	
	[SerializeField]
	private GameObject objectivePanel;
	
	[SerializeField]
	private MissionCompletedDialogController missionCompletedPanel;

	/// <summary>
	/// Casts the base class's shared instance; the cast throws if that instance is a different
	/// BaseUiManager type.
	/// </summary>
	public static UiManager getInstance() {
		return (UiManager) instance;
	}

	protected override void Awake() {
		base.Awake();
		// The defending timer stays hidden until setPlayMode shows it.
		defendingTimer.hide (true);
	}
	
	void Start () {
		if (optionsDisplayed) {
			pausePressed();
		}
	}

	
	#region START OF MISSION INITIALIZATION

    public void setPreviewMode() {
        buyPanel.SetActive(false);
        hideInfo(true);
    }

    #endregion



    #region MISSION STATUS CHANGE

    public void showMissionFailedPanel(string reason) {
        //show mission failed dialog
        showUnitControl(false);
        missionFailedPanel.SetActive(true);
        missionFailedReason.text = reason;
    }

    public void showObjective() {
        objectivePanel.SetActive(true);
        // hideObjective clears only this flag and leaves the panel active.
        objectivePanel.GetComponent<Animator>().SetBool("showing", true);
    }

    public void hideObjective() {
        objectivePanel.GetComponent<Animator>().SetBool("showing", false);
    }
	
	public void showMissionCompletedPanel(float time, int clonesUsed) {
		exited = true;
		// Completion hides the controls, the status info and the pause button before the panel is
		// filled with the time and the number of clones used.
		showUnitControl(false);
		hideInfo(true);
		pauseButton.SetActive(false);
		
		missionCompletedPanel.setup(time, clonesUsed);
	}

    #endregion





    #region INFO SHOW

    public void setPlayMode() {
		defendingTimer.hide(false);
	}

	public void hideInfo(bool hide) {
		defendingTimer.hide (hide);
		foreach (GameObject go in topPanelGameStatusObjects) {
			go.SetActive(!hide);
		}
	}

    public void showCloneButton(bool show) {
        cloneButton.SetActive(show);
    }

    #endregion




    #region GENERAL BUTTONS

    public void exitPressed() {
        exited = true;
        newGameController.instance.exit();
    }

    public void restartPressed() {
        newGameController.instance.restartMission();
    }

    #endregion





    public void showDefendingTime(float time) {
		defendingTimer.setTimer(time);
	}


	public void pausePressed() {
		//show dialog box with options
		if (playerIsDead) {
			deathDialog.hide();
		}
		// This pairs with hideOptions: the scale is saved before it is zeroed, so a second call
		// without hideOptions in between would save 0.
		timeScale = Time.timeScale;
		Time.timeScale = 0f;

		optionsDisplayed = true;
		optionsPanel.SetActive(true);
		showUnitControl(false);
	}
	
	public void cloneButtonPressed() {
		SpawnMachineController.instance.spawnButtonPressed();
	}
	
	public void showDeathDialog() {
		// Remembered so that pausing hides this dialog and resuming shows it again, instead of
		// bringing back the unit controls.
		playerIsDead = true;
		deathDialog.show();
		showUnitControl(false);
	}
	
	
    public void startNextRound() {
        // Cleared here so the next pause no longer brings back the death dialog.
        playerIsDead = false;
		newGameController.instance.startNextRound();
	}
	
	public void hideOptions() {
		if (playerIsDead) {
			deathDialog.show();
		} else {
			showUnitControl(true);
		}
		Time.timeScale = timeScale;
		optionsDisplayed = false;
		optionsPanel.SetActive(false);
	}
	
	






	public void togglePreviewPanel(bool state) {
		previewPanel.SetActive(state);
	}
	
	
}
