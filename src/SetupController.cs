/*
 * Runs once per app session at startup: it initialises the service singletons, waits for a
 * saved-account login and fades out the loading panel. It then asks for a new account when there
 * is none and a connection exists, or otherwise asks for an ad preference not yet set. Finally it
 * fades its own image and destroys itself. The static loaded flag makes any later copy destroy
 * itself in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// on game start detect if the player has no mAccount yet and if yes, let him create one,
/// detect if he has no ad preference settup yet and let him settle it
/// </summary>
public class SetupController : MonoBehaviour
{
    bool hasInternet = false;
    const float MIN_SETUP_TIME = 3f;
    const float MAX_SETUP_TIME = 10f;
    public static bool loaded = false;
    AccountManager.LoginResult loginResult;

    /// <summary>
    /// loading pznal from the intro
    /// </summary>
    [SerializeField]
    private GameObject loadingPanel;

    [SerializeField]
    private LoginDialogController loginDialog;

    [SerializeField]
    private AdsEnablingDialogController adsDialog;

    void Start()
    {
        if (loaded)
        {
            Destroy(gameObject);
        }
        else
        {
            Singleton<FacebookManager>.Instance.initialise();
            Singleton<mPlayfabManager>.Instance.initialise();
            Singleton<mGameSavingManager>.Instance.initialise();
            Singleton<mAdsManager>.Instance.initialise();
            Singleton<mAnalyticsManager>.Instance.initialise();
            Singleton<QuestsManager>.Instance.initialise();
            Singleton<mUserProgressManager>.Instance.init();
            StartCoroutine(setupRoutine());
        }
    }

    IEnumerator setupRoutine()
    {
        float startTime = Time.realtimeSinceStartup;

        loginResult = AccountManager.LoginResult.WAITING;
        AccountManager.Instance.trySavedAccountLogin(savedAccountLoginResult);
        
        // && binds tighter than ||, so the wait lasts at least 3 seconds and ends by about 10
        // seconds even with no login answer, polling every 0.6 seconds. For example, a login at 1
        // s still waits until 3 s.
        while (loginResult == AccountManager.LoginResult.WAITING && Time.realtimeSinceStartup - startTime < MAX_SETUP_TIME || Time.realtimeSinceStartup - startTime < MIN_SETUP_TIME)
        {           
            yield return new WaitForSecondsRealtime(0.6f);
        }



        loadingPanel.GetComponent<Animator>().SetBool("out", true);
        yield return new WaitForSecondsRealtime(0.25f);

        // Yielding the nested routine waits for the version check to finish before hasInternet is
        // read.
        yield return getInternetConnectionStatus();

        // The account dialog takes precedence, so the ad dialog is skipped on that run.
        if (loginResult==AccountManager.LoginResult.NO_ACCOUNT && hasInternet)
        {
            yield return loginDialog.createAccount();
        }
        else if (!mAdsManager.Instance.hasSetAds())
        {
            yield return adsDialog.setAds();
        }

        yield return new WaitForSecondsRealtime(0.75f);
        hide();
    }

    void hide()
    {
        loaded = true;
        StartCoroutine(hideRoutine());
    }

    IEnumerator hideRoutine()
    {
        Image shadow = GetComponent<Image>();
        // Alpha drops by the frame time each frame, so a fully opaque shadow fades in about one
        // second.
        while (shadow.color.a > 0)
        {
            Color shadowColor = shadow.color;
            shadowColor.a = shadowColor.a - Time.deltaTime;
            shadow.color = shadowColor;
            yield return null;
        }
        Destroy(gameObject);
    }

    private void savedAccountLoginResult(AccountManager.LoginResult result)
    {
        this.loginResult = result;
    }


    IEnumerator getInternetConnectionStatus()
    {

        IEnumerator downloadRoutine = mMultiplayerVersionChecker.checkOnlineVersion();
        // The version check is stepped by hand so that its last yielded value remains in Current
        // for the tests below.
        while (downloadRoutine.MoveNext()) 
        {
            yield return downloadRoutine.Current;
        }
        try
        {
            // An int above 10, or -1, counts as online. A value that is not an int makes the cast
            // throw, and then only the string mpstopped counts as online.
            if (10 < (int)downloadRoutine.Current || (int)downloadRoutine.Current == -1)
            {
                hasInternet = true;
            }
            else
            {
                hasInternet = false;
            }
        }
        catch (Exception)
        {
            if (downloadRoutine.Current.Equals("mpstopped"))
            {
                hasInternet = true;
            }
            else
            {
                hasInternet = false;
            }
        }
    }

}
