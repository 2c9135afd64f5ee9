/*
 * Shows and edits the player's nickname in settings. Start fills the label, and disables the
 * button when no one is logged in. updateName opens the on-screen keyboard prefilled with the
 * current name, and a coroutine waits for the keyboard to close. The text, cut to 18 characters,
 * goes to mPlayfabManager, whose result callback updates the label or shows an error toast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NicknameSettingsController : MonoBehaviour {

    [SerializeField]
    private Text nickname;

    private void Start()
    {
        if (!AccountManager.Instance.isUserLoggedIn())
        {
            nickname.text = "Not logged in";
            GetComponent<Button>().interactable = false;
        }
        else
        {

            if (!mPlayfabManager.Instance.hasNickname())
            {
                nickname.text = "---";
            }
            else
            {
                nickname.text = mPlayfabManager.Instance.getNickname();
            }
        }
       
    }

    public void updateName()
    {
        TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(mPlayfabManager.Instance.hasNickname() ? mPlayfabManager.Instance.getNickname() : string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, "Nickname");
        StartCoroutine(procesForKeyboardInput(keyboard));
    }

    IEnumerator procesForKeyboardInput(TouchScreenKeyboard keyboard)
    {
        // Polls once per frame until the keyboard is either done or cancelled; a cancel sends
        // nothing.
        while (!keyboard.done && !keyboard.wasCanceled)
        {
            yield return null;
        }

        if (!keyboard.wasCanceled)
        {
            string text = keyboard.text;
            // Example: a 20-character entry keeps its first 18 characters; shorter entries,
            // including empty ones, are sent unchanged.
            if (text.Length > 18)
            {
                text = text.Substring(0, 18);
            }
            mPlayfabManager.Instance.setNickame(text, nicknameUpdateCallback);
        }

    }

    private void nicknameUpdateCallback(mNicknamePanelController.NicknameSettingResult result)
    {
        switch (result)
        {
            case mNicknamePanelController.NicknameSettingResult.SUCCESS:
                ToastMessageManager.showMessage("Nickname changed");
                // Reads the name back from mPlayfabManager rather than using the typed text.
                nickname.text = mPlayfabManager.Instance.getNickname();
                break;
            case mNicknamePanelController.NicknameSettingResult.TAKEN:
                mSfxManager.Instance.playClip(mSfxClip.ERROR, 0.2f);
                ToastMessageManager.showMessage("Already used");
                break;
            case mNicknamePanelController.NicknameSettingResult.NO_CONNECTION:
                mSfxManager.Instance.playClip(mSfxClip.ERROR, 0.2f);
                ToastMessageManager.showMessage("Could not connect");
                break;
        }
    }

}
