/*
 * Runs logins from saved credentials, from Facebook, or from an email and password, and reports
 * each outcome through a callback. Each public entry point sets the shared loginResult to WAITING
 * and starts a coroutine. That coroutine checks loginResult every half second of real time until a
 * completion handler replaces WAITING, then passes the value to the caller. Email logins go to
 * mPlayfabManager and come back through loginFinished. Facebook logins first get a token from
 * FacebookManager, and facebookLoginFinished forwards that token to mPlayfabManager. A successful
 * email login saves the credentials, which trySavedAccountLogin reuses later.
 */
using System;
using System.Collections;

public class AccountManager : Singleton<AccountManager>
{
    public enum LoginResult
    {
        WAITING,
        SUCCESS,
        NO_ACCOUNT,
        INVALID_PARAMETERS,
        WRONG_PASSWORD,
        NO_CONNECTION,
        SKIPPED
    }

    public enum FacebookLinkResult
    {
        SUCCES,
        NO_CONNECTION
    }

    private LoginResult loginResult;

    private PersistedProString savedEmail = new PersistedProString("akountemisk");
    private PersistedProString savedPassword = new PersistedProString("akountpaswurde");

    public bool isUserLoggedIn()
    {
        return Singleton<mPlayfabManager>.Instance.isLoggedIn();
    }

    public void trySavedAccountLogin(Action<LoginResult> callback)
    {
        // The reset is needed because loginResult keeps the last outcome. Without it, the
        // coroutine's wait loop would end at once and report the previous login's result.
        loginResult = LoginResult.WAITING;
        StartCoroutine(trySavedAccountLoginRoutine(callback));
    }

    public void loginWithFacebook(Action<LoginResult> callback)
    {
        loginResult = LoginResult.WAITING;
        StartCoroutine(loginWithFacebookRoutine(callback));
    }

    public void loginWithEmail(string email, string password, Action<LoginResult> callback)
    {
        loginResult = LoginResult.WAITING;
        StartCoroutine(loginWithEmailRoutine(email, password, callback));
    }

    private IEnumerator trySavedAccountLoginRoutine(Action<LoginResult> callback)
    {
        // Both saved values must be present; otherwise the routine falls back to any existing
        // Facebook session.
        if (savedEmail.getValue() != null && savedPassword.getValue() != null)
        {
            Singleton<mPlayfabManager>.Instance.loginWithEmail(savedEmail.getValue(), savedPassword.getValue(), loginFinished);
        }
        else
        {
            while (!Singleton<FacebookManager>.Instance.isInitialised()) yield return new UnityEngine.WaitForSecondsRealtime(0.5f);
            // tryLogin is called only when FacebookManager already reports a Facebook login;
            // otherwise the result is NO_ACCOUNT and the wait loop below ends immediately.
            if (Singleton<FacebookManager>.Instance.isLoggedIn())
            {
                Singleton<FacebookManager>.Instance.tryLogin(facebookLoginFinished);
            }
            else loginResult = LoginResult.NO_ACCOUNT;
        }

        while (loginResult == LoginResult.WAITING) yield return new UnityEngine.WaitForSecondsRealtime(0.5f);

        callback(loginResult);
    }

    private IEnumerator loginWithFacebookRoutine(Action<LoginResult> callback)
    {
        while (!Singleton<FacebookManager>.Instance.isInitialised()) yield return new UnityEngine.WaitForSecondsRealtime(0.5f);
        Singleton<FacebookManager>.Instance.tryLogin(facebookLoginFinished);

        while (loginResult == LoginResult.WAITING) yield return new UnityEngine.WaitForSecondsRealtime(0.5f);

        callback(loginResult);
    }

    private IEnumerator loginWithEmailRoutine(string email, string password, Action<LoginResult> callback)
    {
        Singleton<mPlayfabManager>.Instance.loginWithEmail(email, password, loginFinished);

        while (loginResult == LoginResult.WAITING) yield return new UnityEngine.WaitForSecondsRealtime(0.5f);

        // Credentials are stored only on SUCCESS, so a failed attempt never overwrites a working
        // saved login.
        if (loginResult == LoginResult.SUCCESS)
        {
            savedEmail.setValue(email);
            savedPassword.setValue(password);
        }

        callback(loginResult);
    }

    /// <summary>
    /// The order of the checks matters, and they ignore case because of ToLower. A message
    /// containing both "invalid input" and "password" maps to INVALID_PARAMETERS. A message such as
    /// "Invalid password" maps to WRONG_PASSWORD, and any other failure text counts as
    /// NO_CONNECTION.
    /// </summary>
    private void loginFinished(bool success, string message)
    {
        if (success)
        {
            loginResult = LoginResult.SUCCESS;
        }
        else if (message.ToLower().Contains("invalid input"))
        {
            loginResult = LoginResult.INVALID_PARAMETERS;
        }
        else if (message.ToLower().Contains("password"))
        {
            loginResult = LoginResult.WRONG_PASSWORD;
        }
        else
        {
            loginResult = LoginResult.NO_CONNECTION;
        }
    }

    private void facebookLoginFinished(bool success, string message)
    {
        if (success)
        {
            // On success, message holds the Facebook access token string; loginResult stays
            // WAITING until loginFinished runs.
            Singleton<mPlayfabManager>.Instance.loginWithFacebook(message, loginFinished);
        }
        else
        {
            loginResult = LoginResult.NO_CONNECTION;
        }
    }

    public void linkFacebookAccount(Action<FacebookLinkResult> callback)
    {
        StartCoroutine(linkFacebookRoutine(callback));
    }

    private IEnumerator linkFacebookRoutine(Action<FacebookLinkResult> callback)
    {
        // Local flags are used instead of loginResult, so linking does not disturb a pending
        // login's state; the loop below checks them every frame.
        bool loggedIn = false;
        bool success = false;
        string token = null;

        Singleton<FacebookManager>.Instance.tryLogin((res, tkn) =>
        {
            loggedIn = true;
            success = res;
            token = tkn;
        });

        while (!loggedIn) yield return null;

        if (success)
        {
            // The caller's callback goes straight to mPlayfabManager, which reports the link
            // outcome itself.
            Singleton<mPlayfabManager>.Instance.linkFacebookToAccount(token, callback);
        }
        else
        {
            callback(FacebookLinkResult.NO_CONNECTION);
        }
    }
}
