/*
 * Drives the mission-select scene. It exposes itself through the static instance for the level
 * cards and loads other scenes by build index through SceneTransitionManager. It also opens the
 * mission detail, locked and sandbox dialogs, and shows hero tips with the game paused. On start
 * it may show an mTapjoyManager placement, then saves the game and resets the time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Navigator class for game scene with mission select menu.
/// </summary>
public class MissionsSelectNavigator : SceneNavigator
{

    public static MissionsSelectNavigator instance = null;
    public GameObject MissionDetail;

    /// <summary>
    /// The level whose detail is open; GoToMission sets it and the parameterless GoToMissionFinal
    /// loads it.
    /// </summary>
    public int currentLevel = 1;

    [SerializeField]
    private MissionLockedDialogController missionLockedDialog;

    [SerializeField]
    private mSandboxDetailController sandboxDetailDialog;

    [SerializeField]
    private GameObject[] initiallyDisabledButtons;

    [SerializeField]
    private Material grayscaleShader;

    [SerializeField]
    private CardTipController[] heroUnlockedTipCards;

    static bool adshown = false;

    protected override void Awake()
    {
		base.Awake();
        instance = this;
        ShopNavigator.from = MainSceneManager.getCurrentBuildIndex();
    }

    protected override void Start()
    {
        base.Start();

        if (!mAdsManager.Instance.interstitialZoneEntered())
        {
            mTapjoyManager.Instance.ShowPlacementMissionSelect();
        }

        mGameSavingManager.Instance.doSave();
        Time.timeScale = 1f;
        GlobalCallbacksManager.Instance.missionSelectOpened();
    }

    public void GoToMenu()
    {
        SceneTransitionManager.Instance.goToScene(0, null);
    }

    public void GoToShop()
    {
        ShopNavigator.from = MainSceneManager.getCurrentBuildIndex();
        SceneTransitionManager.Instance.goToScene(2, null);
    }

    public void GoToMission(int lvl)
    {
        // currentLevel must be set before init, which reads progress through it; the panel is
        // activated before being filled.
        currentLevel = lvl;
        MissionDetail.SetActive(true);
        MissionDetail.GetComponent<LevelDetailController>().init(lvl);
    }

    public void showMissionLocked(int starsLeft)
    {
        missionLockedDialog.show(starsLeft);
    }

    public void GoToMissionFinal()
    {
        SceneTransitionManager.Instance.goToScene(currentLevel, null);
    }

    public void GoToMissionFinal(int lvl)
    {
        SceneTransitionManager.Instance.goToScene(lvl, null);
    }

    public void showSandbox()
    {
        sandboxDetailDialog.show();
    }

    public void goToSandbox()
    {
        SceneTransitionManager.Instance.goToScene(4, null);
    }

    public void AllMissionUnlock()
    {
        IAPManager.Instance.startPurchase("missionsunlock");
    }

    public override void GoBack()
    {
        GoToMenu();
    }

    public void showHeroUnlockedTips()
    {
        // Invoke finds the method by name, so renaming showHeroUnlockedTipsFinal breaks this
        // without a compile error; the 1 second delay runs in scaled time.
        Invoke("showHeroUnlockedTipsFinal", 1f);
    }

    private void showHeroUnlockedTipsFinal()
    {
        // Time stays frozen while the tips show and is restored to 1 by their completion callback.
        Time.timeScale = 0f;
        CardTipsController.showTips(heroUnlockedTipCards, () => { Time.timeScale = 1f; });
    }

}
