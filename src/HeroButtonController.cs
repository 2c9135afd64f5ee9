/*
 * Shows the hero button as locked or previewable from hero progress at start. On click it rechecks
 * the unlock, then either opens the hero detail through the shop navigator or shows a toast.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HeroButtonController : MonoBehaviour
{
    [SerializeField] private GameObject lockedObject;
    [SerializeField] private GameObject previewObject;

    private void Awake()
    {
    }

    private void Start()
    {
        if (Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked())
        {
            lockedObject.SetActive(false);
            // The preview is switched on only here; when the hero is locked, the preview keeps
            // whatever active state the scene gave it.
            previewObject.SetActive(true);
        }
        else
        {
            lockedObject.SetActive(true);
        }
    }

    public void clicked()
    {
        
        if (Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked())
        {
            ShopNavigator.instance.showHeroDetail();
        }
        else
        {
            ToastMessageManager.showMessage("Locked \n complete \"The Hero\" mission");
        }

    }
}
