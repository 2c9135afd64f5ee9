/*
 * Button that links the signed-in account to Facebook. Start grays the button when Facebook is
 * already logged in. linkAccount either shows a toast for that case or asks AccountManager to
 * link, and linkCallback reports the outcome.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookLinkButtonController : MonoBehaviour {

    [SerializeField]
    private Material grayScaleShader;

    private void Start()
    {
        if (FacebookManager.Instance.isLoggedIn())
        {
            GetComponent<Image>().material = grayScaleShader;
        }
    }

    public void linkAccount()
    {
        if(FacebookManager.Instance.isLoggedIn())
        {
            ToastMessageManager.showMessage("Already connected");
        }
        else
        {
            AccountManager.Instance.linkFacebookAccount(linkCallback);
        }
    }

    private void linkCallback(AccountManager.FacebookLinkResult result)
    {
        switch (result)
        {
            case AccountManager.FacebookLinkResult.SUCCES:
                ToastMessageManager.showMessage("Facebook account connected");
                // Calling Start again applies the gray material now that the login state has
                // changed.
                Start();
                break;
            case AccountManager.FacebookLinkResult.NO_CONNECTION:
                mSfxManager.Instance.playClip(mSfxClip.ERROR, 0.2f);
                ToastMessageManager.showMessage("Could not connect");
                break;
        }
    }
}
