using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached to multiplayer locked panel dialog. Lets the player
/// unlock multiplayer for coins.
/// </summary>
public class mMultiplayerLockedPanelController : MonoBehaviour
{
    [SerializeField]
    private Text unlockText;

    [SerializeField]
    private Text priceText;

    [SerializeField]
    private int unlockPrice = 50;

    void Start()
    {
        priceText.text = "" + unlockPrice;
    }

    /// <summary>
    /// Unlocks the multiplayer.
    /// </summary>
    public void unlock()
    {
        if (CurrencyManager.GetCurrentMoney() >= unlockPrice)
        {
            CurrencyManager.SpendMoney(unlockPrice);
            mSfxManager.Instance.playClip(mSfxClip.COINS_DROP, 1f);
            mUserProgressManager.Instance.setMultiplayerUnlocked(true);
            MainMenuNavigator.instance.GoPlayMulti();
            gameObject.SetActive(false);
        }
        else
        {
            unlockText.text = "not enough coins";
            mSfxManager.Instance.playClip(mSfxClip.ERROR, 0.4f);
        }
    }


}
