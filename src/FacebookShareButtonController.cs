/*
 * Offers a one-time coin reward for sharing the game. When the share callback fires, the player is
 * paid, a persisted flag under a fixed key is set, and the button hides itself now and on every
 * later load.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookShareButtonController : MonoBehaviour
{

    [SerializeField]
    private int reward;

    private PersistedValue alreadyShared;

    void Awake()
    {
        alreadyShared = PersistedValue.getPersistedInt("uzsernlfb", 0);
        // Start is called here as well, so an already-used button is hidden as soon as it wakes,
        // before Unity's own Start call.
        Start();
    }

    void Start()
    {
        if (alreadyShared.getBool())
        {
            gameObject.SetActive(false);
        }
    }

    public void clicked()
    {
        if (FacebookManager.Instance.isLoggedIn())
        {
            FacebookManager.Instance.shareGame(rewardPlayer);
        }
        else
        {
            // The login result is ignored, so after a successful login the player must press the
            // button again to share.
            FacebookManager.Instance.tryLogin((success, message) => { });
        }
    }

    private void rewardPlayer()
    {
        CurrencyManager.AddMoney(reward);
        mCoinsEarnedDialogController.show(reward, "Thank you for sharing us.");
        alreadyShared.setBool(true);
        Start();
    }
}
