/*
 * Static show loads the dialog prefab from Resources and parents it to the object named Canvas,
 * keeping local layout. It fills the coin count and optional message, hides the reward part when
 * coins is below 1, and activates the dialog. OK destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCoinsEarnedDialogController : MonoBehaviour
{
    [SerializeField]
    private Text amount;
    [SerializeField]
    private Text messageText;

    [SerializeField]
    private GameObject reward;
    public static void show(int coins, string message = null)
    {
        mCoinsEarnedDialogController instance = Instantiate(Resources.Load<GameObject>("prefabs/ui/mCoinsEarnedDialog")).GetComponent<mCoinsEarnedDialogController>();
        instance.gameObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
        instance.amount.text = string.Empty + coins;
        if(message!= null)
        {
            instance.messageText.text = message;
        }
        if(coins<1)
        {
            instance.reward.SetActive(false);
        }
        instance.gameObject.SetActive(true);
    }

    public void OK()
    {
        Destroy(gameObject);
    }
}
