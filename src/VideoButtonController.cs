/*
 * Shows a watch-video button only while a coin rewarded video can play, checking on Awake, after
 * each click and each time its coins panel counts the offers (so a hidden button comes back once a
 * video can play again). When no video can play, the button labels itself unavailable and
 * deactivates its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoButtonController : MonoBehaviour
{
    [SerializeField] private Text label;

    private void Awake()
    {
        checkAvailability();
    }

    public void clicked()
    {
        Singleton<mAdsManager>.Instance.showCoinRewardedVideo();
        checkAvailability();
    }

    public void checkAvailability()
    {
        if (Singleton<mAdsManager>.Instance.canPlayCoinRewardedVideo())
        {
            GetComponent<Button>().interactable = true;
            label.text = "watch video";
            gameObject.SetActive(true);
        }
        else
        {
            GetComponent<Button>().interactable = false;
            label.text = "unavailable";
            gameObject.SetActive(false);
        }
    }
}
