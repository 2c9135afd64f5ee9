using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached to mission select panel dialog. Creates panel for
/// buying - unlocking sandbox and shows the sandbox progress.
/// </summary>
public class mSandboxDetailController : MonoBehaviour 
{
    [SerializeField]
    private int sandBoxCost;

    [SerializeField]
    private GameObject lockedButton;

    [SerializeField]
    private GameObject unlockedButton;

    [SerializeField]
    private GameObject lockedObject;

    [SerializeField]
    private GameObject unlockedObject;

    [SerializeField]
    private GameObject noMoneyDialog;

    [SerializeField]
    private Text enemiesKilledText;

    [SerializeField]
    private Text clonesCreatedText;

    /// <summary>
    /// Show dialog for (un)locking sandbox.
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
        setLocked(!isSandboxUnlocked());
    }

    /// <summary>
    /// Hide dialog.
    /// </summary>
    public void hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Setlocked state and appropriate button images.
    /// </summary>
    /// <param name="locked">If set to <c>true</c> locked.</param>
    private void setLocked(bool locked)
    {
        lockedButton.SetActive(locked);
        lockedObject.SetActive(locked);

        unlockedObject.SetActive(!locked);
        unlockedButton.SetActive(!locked);

        if(!locked){
            setProgressText();
        }
    }

    private void setProgressText(){
        enemiesKilledText.text = "" + PersistedValue.getPersistedInt("klnkld", 0).getValue();
        clonesCreatedText.text = "" + PersistedValue.getPersistedInt("sndkln", 0).getValue();
    }

    /// <summary>
    /// Unlock sandbox for coins if the player has enough of them
    /// </summary>
    public void unlockForCoins()
    {
        if (CurrencyManager.GetCurrentMoney() >= sandBoxCost)
        {
            CurrencyManager.SpendMoney(sandBoxCost);
            mSfxManager.Instance.playClip(mSfxClip.COINS_DROP, 1f);
            unlockSandbox();
        }
        else
        {
            hide();
            noMoneyDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Unlock sandbox for money by starting real-money purchase.
    /// </summary>
    public void unlockForMoney()
    {
        IAPManager.Instance.startPurchase("sandbox");
    }

    /// <summary>
    /// Determines whether sandbox is unlocked.
    /// </summary>
    /// <returns><c>true</c> if sandbox is unlocked; otherwise, <c>false</c>.</returns>
    public static bool isSandboxUnlocked()
    {
        return PersistedValue.getPersistedInt("sandboksik", 0).getBool();
    }

    /// <summary>
    /// Unlocks sandbox - by acquiring coins or money. Called from both dialogs, 
    /// does nothing if the sandbox is already open
    /// </summary>
    public static void unlockSandbox()
    {
        if (isSandboxUnlocked()) return;
        PersistedValue.getPersistedInt("sandboksik", 0).setBool(true);
        ToastMessageManager.showMessage("sandbox unlocked");
        if (MissionsSelectNavigator.instance != null)
        {
            MissionsSelectNavigator.instance.showSandbox();
        }
    }

}
