/*
 * Runs one soundtrack card, which shows either a price or a PLAY/PLAYING label and on click
 * toggles the track or starts a store purchase. All cards share one static callback. Each card
 * adds its setLocked in Start and removes it in OnDestroy, and setMusicUnlocked fires the callback
 * so every live card refreshes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MusicCardController : MonoBehaviour
{
    [SerializeField] private SOUNDTRACK_TYPE music;
    [SerializeField] private string productId;
    [SerializeField] private GameObject price;
    [SerializeField] private Text playing;

    /// <summary>
    /// Static and shared by all cards; it is null while no card is subscribed, hence the null check
    /// before invoking.
    /// </summary>
    private static Action onMusicUnlocked;

    private void Start()
    {
        setLocked();
        
        onMusicUnlocked += setLocked;

        price.GetComponent<Text>().text = Singleton<IAPManager>.Instance.getItemPrice(productId);
    }

    private void OnDestroy()
    {
        onMusicUnlocked -= setLocked;
    }

    public void clicked()
    {
        if (isMusicUnlocked(music))
        {
            // Clicking the track that is already playing switches back to the default soundtrack,
            // so the card works as an on/off toggle.
            if (Singleton<mMusicManager>.Instance.getCurrentMusicType() == music)
            {
                Singleton<mMusicManager>.Instance.setSoundtrack(SOUNDTRACK_TYPE.DEFAULT);
                playing.text = "PLAY";
            }
            else
            {
                Singleton<mMusicManager>.Instance.setSoundtrack(music);
                playing.text = "PLAYING";
            }
            // Every live card shows PLAY or PLAYING again, so another card's track stops showing PLAYING.
            if (onMusicUnlocked != null) onMusicUnlocked.Invoke();
        }
        else
        {
            Singleton<IAPManager>.Instance.startPurchase(productId);
        }
    }

    private void setLocked()
    {

        bool locked = !isMusicUnlocked(music);
        
        
        price.SetActive(locked);
        playing.gameObject.SetActive(!locked);
        if (!locked)
        {
            if (Singleton<mMusicManager>.Instance.getCurrentMusicType() == music)
            {
                playing.text = "PLAYING";
            }
            else
            {
                playing.text = "PLAY";
            }
        }
    }

    private static bool isMusicUnlocked(SOUNDTRACK_TYPE type)
    {
        return type == SOUNDTRACK_TYPE.DEFAULT || PersistedValue.getPersistedInt("mtalmsc", 0).getBool();
    }

    public static void setMusicUnlocked(SOUNDTRACK_TYPE type)
    {
        switch (type)
        {
            case SOUNDTRACK_TYPE.METAL:
                // Only METAL writes a persisted flag; every type still fires the refresh below.
                PersistedValue.getPersistedInt("mtalmsc", 0).setBool(true);
                break;
        }

        if (onMusicUnlocked != null)
        {
            onMusicUnlocked.Invoke();
        }
    }
}
