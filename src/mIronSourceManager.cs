/*
 * Wraps Unity Ads behind the calls mAdsManager makes. An interstitial shows the default placement.
 * The rewarded video shows "rewardedVideo" and invokes the callback only when the result is
 * Finished, so skipped or failed views grant nothing. The offerwall always reports unavailable,
 * and initialise does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class mIronSourceManager : Singleton<mIronSourceManager> {

    private Action onInterstitialShown;
    private Action onVideoViewed;

    private void Start() {

    }

    private void OnApplicationPause(bool isPaused) {

    }

    #region INTERSTITIAL

    public void initialise() {
    }

    public void showInterstitial() {
        Advertisement.Show();
    }

    #endregion

    #region OFFERWALL

    public bool canShowOfferwall() {
        return false;
    }

    public void showOfferwall() {
    }

    #endregion

    #region REWARDED VIDEO

    public void showVideo(Action completed) {
        var so = new ShowOptions {
            resultCallback = result => {
                    if (result == ShowResult.Finished) {
                        completed();
                    }
                }
        };
        Advertisement.Show("rewardedVideo", so);
    }
        

    public bool isVideoAvailable() {
        return Advertisement.IsReady("rewardedVideo");
    }

    #endregion

}
