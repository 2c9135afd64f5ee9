/*
 * Main menu controller: routes menu buttons to scene transitions, gates multiplayer behind
 * progress, and handles back presses through the static pressedBack event, which toggles the exit
 * panel. Static state is reset in Awake, so a reloaded menu scene starts clean.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainMenuNavigator : SceneNavigator {

    public static MainMenuNavigator instance;
    public GameObject multiplayerLockedPanel;

    [SerializeField]
    private GameObject exitPanel;
    [SerializeField]
    private Animator blueSoldierAnimator, redSoldierAnimator;

    public static bool animating;

    protected override void Awake() {
        base.Awake();
        instance = this;
        animating = false;
        // Assigning a no-op delegate first drops handlers left by an earlier menu instance and
        // keeps pressedBack non-null, so GoBack can invoke it without a check.
        pressedBack = e => { };
        pressedBack += exit;
        pressedBack += backPressed;
    }

    protected override void Start() {
        base.Start();

        Singleton<mAudioManager>.Instance.init();
        Singleton<PlayerRewardingManager>.Instance.checkForRewards();

        topBar.showExitButton();
        topBar.showFacebookButton();
    }

    public void GoToMissions() {
        StartCoroutine(goToPlayScene(1));
    }
    public void GoPlayMulti() {
        if (Singleton<mUserProgressManager>.Instance.isMultiplayerUnlocked()) {
            StartCoroutine(goToPlayScene(5));
        } else {
            multiplayerLockedPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Both soldiers start their aim animation, and the transition begins a quarter second of real
    /// time later.
    /// </summary>
    private IEnumerator goToPlayScene(int sceneId) {
        blueSoldierAnimator.SetBool("aim", true);
        redSoldierAnimator.SetBool("aim", true);
        yield return new WaitForSecondsRealtime(.25f);

        Singleton<SceneTransitionManager>.Instance.goToScene(sceneId);
    }
    public void GoToShop() {
        MainSceneManager.goToShop();
        Singleton<SceneTransitionManager>.Instance.goToScene(2);
    }
    public void ShowMultiplayerLockedPanel() {
        multiplayerLockedPanel.SetActive(true);
    }

    #region navigation
    public static event Action<string> pressedBack;
    /// <summary>
    /// Static so it can join the event, it reaches the panel through instance. It does nothing
    /// until SetupController.loaded is true; after that, each call toggles the exit panel.
    /// </summary>
    public static void exit(string from) {
        if (!SetupController.loaded)
            return;
        if (!instance.exitPanel.activeInHierarchy) {
            instance.exitPanel.SetActive(true);
        } else {
            instance.exitPanel.SetActive(false);
        }
    }
    
    public void Quit() {
        Application.Quit();
    }
    void backPressed(string from) {
        
    }
    public override void GoBack() {
        pressedBack(string.Empty);
    }
    public void SendEmail() {
        string email = "feedback@game.example";
        string subject = MyEscapeURL("Clone Armies - feedback " + Singleton<mPlayfabManager>.Instance.getNickname());
        string body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url) {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    #endregion
}
