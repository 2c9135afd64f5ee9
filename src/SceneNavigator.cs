/*
 * Base for each scene's navigator. Awake makes it the static Instance and resets the time scale,
 * and Start builds the top bar from a resources prefab with backPressed as its back action. Escape
 * or that button calls the subclass's GoBack unless a dialog has locked the back button. It also
 * opens the settings, quests and friend-selection prefabs on a canvas using this object's camera,
 * and routes coin purchases to the shop scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene handler: base for scene navigation, creates the top bar,
/// handles the back button and opens the common dialogs
/// </summary>
public abstract class SceneNavigator : MonoBehaviour
{
    /// <summary>
    /// reference to scene navigator instance
    /// </summary>
	public static SceneNavigator Instance;

    [SerializeField]
    private string sceneName;

    [SerializeField]
    private RectTransform topBarContainer;

    protected TopBarController topBar;

    protected bool backButtonLocked = false;

    protected virtual void Awake()
    {
        Instance = this;
        Time.timeScale = 1f;
    }

    protected virtual void Start()
    {
        // The prefab's own component clones the prefab, so the stored bar is the scene copy, not
        // the asset.
        topBar = Resources.Load<GameObject>("prefabs/ui/TopBar")
            .GetComponent<TopBarController>()
            .instantiateTopBar(topBarContainer, sceneName, this.backPressed);
    }

    public void setBackButtonLocked(bool locked)
    {
        this.backButtonLocked = locked;
    }

    public virtual void backPressed()
    {
        if (!this.backButtonLocked)
        {
            GoBack();
        }
    }

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.backPressed();
        }
    }

    public void showQuests()
    {
        // The opener is passed as a callback, so the quests prefab is created only when goToScene
        // calls it back.
        SceneTransitionManager.Instance.goToScene(-1, openQuests);
    }


    public void openSettings()
    {
        Instantiate(Resources.Load<GameObject>("prefabs/ui/Settings")).GetComponent<Canvas>().worldCamera = GetComponent<Camera>();
    }

    private void openQuests()
    {
        Instantiate(Resources.Load<GameObject>("prefabs/ui/Quests")).GetComponent<Canvas>().worldCamera = GetComponent<Camera>();
    }

    public void showFriendSelection()
    {
        SceneTransitionManager.Instance.goToScene(-1, openFriendSelection);
    }

    private void openFriendSelection()
    {
        Instantiate(Resources.Load<GameObject>("prefabs/ui/FriendSelection")).GetComponent<Canvas>().worldCamera = GetComponent<Camera>();
    }

    public void purchaseUnlockMissions()
    {
        IAPManager.Instance.startPurchase("missionsunlock");
    }

    public TopBarController getTopBar()
    {
        return topBar;
    }

    public abstract void GoBack();

    public void GoToShopCoins()
    {
        // Build index 2 is the scene GoToShop loads, so from there the shop only switches to
        // coins; from any other scene the flags are set and that scene is loaded.
        if (MainSceneManager.getCurrentBuildIndex()==2)
        {
            ShopNavigator.instance.goToCoins();
        }
        else
        {
            ShopNavigator.from = MainSceneManager.getCurrentBuildIndex();
            ShopNavigator.toGetCoins = true;
            SceneTransitionManager.Instance.goToScene(2, null);
        }
    }

}
