/*
 * Asks for a nickname only when the player has none and sends it to the PlayFab manager. A taken
 * name or a failed request re-enables the form with an error, and success plays the exit animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class mNicknamePanelController : MonoBehaviour {

    [SerializeField]
    private InputField nicknameInput;
    [SerializeField]
    private GameObject loadingPanel;
    [SerializeField]
    private Button setButton;

    public void initialise() {
        if(Singleton<mPlayfabManager>.Instance.hasNickname()) {
            return;
        }

        gameObject.SetActive(true);
    }

    public void setNickname() {
        // Names shorter than two characters are rejected locally with an error sound, and no
        // request is sent.
        if(nicknameInput.text.Length < 2) {
            Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR);
            return;
        }

        setEnabled(false);
        Singleton<mPlayfabManager>.Instance.setNickame(nicknameInput.text, nicknameSettingResult);
    }

    private void nicknameSettingResult(NicknameSettingResult result) {
        switch(result) {
            case NicknameSettingResult.TAKEN:
                Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR);
                ToastMessageManager.showMessage("Nickname is already in use by another player");
                setEnabled(true);
                break;
            case NicknameSettingResult.SUCCESS:
                GetComponent<Animator>().SetBool("out", true);
                break;
            case NicknameSettingResult.NO_CONNECTION:
                Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR);
                ToastMessageManager.showMessage("Could not connect");
                setEnabled(true);
                break;
        }
    }

    /// <summary>
    /// While the form is disabled, the input is hidden and a loading panel is shown, so the text
    /// cannot change during a request.
    /// </summary>
    private void setEnabled(bool enabled) {
        setButton.interactable = enabled;
        loadingPanel.SetActive(!enabled);
        nicknameInput.gameObject.SetActive(enabled);
    }

    public enum NicknameSettingResult : int { SUCCESS, TAKEN, NO_CONNECTION };
}
