/*
 * Modal login step run as a coroutine: createAccount shows the dialog, hides hideObjects and waits
 * until loginResult leaves WAITING. Email and Facebook logins go through AccountManager, and only
 * SUCCESS ends the wait; failures re-enable the form for another try. skipLogin ends the wait as
 * SKIPPED. While a request is pending, the buttons are disabled and the active inputs are replaced
 * by a loading indicator.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoginDialogController : MonoBehaviour {

    [SerializeField]
    private GameObject[] hideObjects;

    [SerializeField]
    private InputField emailField, passwordField;

    [SerializeField]
    private GameObject facebookButton, facebookLoading;

    [SerializeField]
    private Button loginButton;
    [SerializeField]
    private GameObject loginLoading;

    [SerializeField]
    private mNicknamePanelController nicknamePanel;

    /// <summary>
    /// WAITING while the dialog is open; the only writes that end the wait come from the success
    /// branches of the callbacks and from skipLogin.
    /// </summary>
    private AccountManager.LoginResult loginResult;

    public IEnumerator createAccount() {
        gameObject.SetActive(true);
        foreach (GameObject go in hideObjects) {
            go.SetActive(false);
        }

        loginResult = AccountManager.LoginResult.WAITING;

        // Polls every 0.2 s of real time, so the wait continues even when Time.timeScale is zero.
        while (loginResult == AccountManager.LoginResult.WAITING) {
            yield return new WaitForSecondsRealtime(.2f);
        }

        gameObject.SetActive(false);
        foreach (GameObject go in hideObjects) {
            go.SetActive(true);
        }
    }

#region Facebook login
    /// <summary>
    /// Only the Facebook button is swapped for a spinner; the email fields stay visible, but the
    /// login button is disabled.
    /// </summary>
    public void loginWithFacebook() {
        facebookButton.SetActive(false);
        facebookLoading.SetActive(true);
        disableLogin();

        Singleton<AccountManager>.Instance.loginWithFacebook(facebookLoginCallback);
    }
    #endregion

#region Password login

    private void enableLogin() {
        facebookButton.SetActive(true);
        facebookLoading.SetActive(false);
        facebookButton.GetComponent<Button>().interactable = true;

        loginButton.interactable = true;
        loginLoading.SetActive(false);
        emailField.gameObject.SetActive(true);
        passwordField.gameObject.SetActive(true);
    }
    private void disableLogin () {
        loginButton.interactable = false;
        facebookButton.GetComponent<Button>().interactable = false;
    }

    public void loginWithEmail() {
        // A loose format check: any text containing both "@" and "." passes, in any order, so
        // "a.b@c" is accepted.
        if(!emailField.text.Contains("@") || !emailField.text.Contains(".")) {
            showInvalidEmailError();
            return;
        }

        // Passwords under six characters are refused before any request is sent.
        if(passwordField.text.Length < 6) {
            showShortPasswordError();
            return;
        }

        emailField.gameObject.SetActive(false);
        passwordField.gameObject.SetActive(false);
        loginLoading.SetActive(true);
        disableLogin();
        
        Singleton<AccountManager>.Instance.loginWithEmail(emailField.text, passwordField.text, passwordLoginCallback);
    }

    public void skipLogin() {
        loginResult = AccountManager.LoginResult.SKIPPED;
    }

    void showShortPasswordError() {
        ToastMessageManager.showMessage("Too short password");
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR, .2f);
    }

    void showWrongPasswordError() {
        ToastMessageManager.showMessage("Wrong password or email");
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR, .2f);
    }

    void showInvalidEmailError() {
        ToastMessageManager.showMessage("Invalid email");
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR, .15f);
    }

#endregion

    /// <summary>
    /// A failed Facebook login restores the form without showing a message.
    /// </summary>
    void facebookLoginCallback(AccountManager.LoginResult result) {
        if (result == AccountManager.LoginResult.SUCCESS) {
            loginResult = result;
            nicknamePanel.initialise();
        } else {
            enableLogin();
        }        
    }

    /// <summary>
    /// Failures other than invalid parameters or a wrong password restore the form without showing
    /// a message.
    /// </summary>
    void passwordLoginCallback(AccountManager.LoginResult result) {
        if(result == AccountManager.LoginResult.SUCCESS) {
            loginResult = result;
            nicknamePanel.initialise();
        } else {
            enableLogin();

            switch (result) {
                case AccountManager.LoginResult.INVALID_PARAMETERS:
                    showInvalidEmailError();
                    break;
                case AccountManager.LoginResult.WRONG_PASSWORD:
                    showWrongPasswordError();
                    break;
            }
        }
    }
}
