/*
 * Fronts the ad providers: it stores the player's ads opt-in in PlayerPrefs, allows one
 * interstitial per 600 s of real time and one coin video per 300 s, and switches offerwalls
 * between the IronSource and Tapjoy managers. Timing state lives in memory against
 * Time.realtimeSinceStartup, so it resets each launch; only the firstTimeInterstitial flag
 * persists.
 */
using System;
using UnityEngine;

public class mAdsManager : Singleton<mAdsManager> {

    private bool showIronSource;
    private bool seenInterstitial;
    private float lastInterStitialSeenTime;
    private const float INTERSTITIAL_INTERVAL = 600; // 10 min
    private bool playedRewardedVideo;
    private float lastTimePlayedVideo;
    private const float REWARDED_VIDEO_INTERVAL = 300; // 5 min


    public void initialise() {
        Singleton<mTapjoyManager>.Instance.initialise();
        Singleton<mIronSourceManager>.Instance.initialise();
    }

    public void setAdsOn(bool on) {
        if (on) {
            PlayerPrefs.SetInt("EnabledAds", 1);
        } else {
            PlayerPrefs.SetInt("EnabledAds", 0);
        }
    }

    /// <summary>
    /// An unset key counts as ads off.
    /// </summary>
    public bool isAdsOn() {
        if (!PlayerPrefs.HasKey("EnabledAds")) {
            return false;
        }
        return PlayerPrefs.GetInt("EnabledAds") == 1;
    }

    public bool hasSetAds() {
        return PlayerPrefs.HasKey("EnabledAds");
    }

    /// <summary>
    /// Tapjoy serves the first call; after that IronSource is tried every other call, and Tapjoy is
    /// used whenever IronSource has no offerwall.
    /// </summary>
    public void showOfferWall() {
        if (showIronSource && Singleton<mIronSourceManager>.Instance.canShowOfferwall()) {
            showIronSource = false;
            Singleton<mIronSourceManager>.Instance.showOfferwall();
        } else {
            showIronSource = true;
            Singleton<mTapjoyManager>.Instance.showOfferwall();
        }
    }

    public bool interstitialZoneEntered() {
        if (isAdsOn() && shouldShowInterstitial()) {
            Singleton<mIronSourceManager>.Instance.showInterstitial();
            interstitialShown();
            return true;
        }
        return false;
    }

    private void interstitialShown() {
        seenInterstitial = true;
        lastInterStitialSeenTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Only on the very first check on an install, an interstitial is recorded as just seen, so the
    /// first one waits the full interval: for example, a first check at 5 s allows the next after
    /// 605 s.
    /// </summary>
    private bool shouldShowInterstitial() {

        if ( ! PlayerPrefs.HasKey("firstTimeInterstitial") ) {
            interstitialShown();
            PlayerPrefs.SetInt("firstTimeInterstitial", 1);
        }

        if ( ! seenInterstitial ) {
            return true;
        }
        if (lastInterStitialSeenTime + INTERSTITIAL_INTERVAL < Time.realtimeSinceStartup) {
            return true;
        }
        return false;
    }

    public void showActionIncentivizedVideoAd(Action viewed) {
        Singleton<mIronSourceManager>.Instance.showVideo(viewed);
    }

    public bool canShowActionIncetivizedVideoAd() {
        return Singleton<mIronSourceManager>.Instance.isVideoAvailable();
    }

    public void showCoinRewardedVideo() {
        playedRewardedVideo = true;
        lastTimePlayedVideo = Time.realtimeSinceStartup;
        Singleton<mTapjoyManager>.Instance.playRewardedVideo();
    }

    /// <summary>
    /// After a coin video, Tapjoy readiness is consulted only once 300 s have passed: a video
    /// played at 100 s allows another after 400 s.
    /// </summary>
    public bool canPlayCoinRewardedVideo() {
        if (playedRewardedVideo) {
            if (lastTimePlayedVideo + REWARDED_VIDEO_INTERVAL < Time.realtimeSinceStartup) {
                return Singleton<mTapjoyManager>.Instance.canPlayRewardedVideo();
            }
            return false;
        }
        return Singleton<mTapjoyManager>.Instance.canPlayRewardedVideo();
    }

}
