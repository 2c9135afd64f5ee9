/*
 * Wraps the Facebook Unity SDK for setup and status queries, login, profile pictures, link sharing
 * and app invites. Each asynchronous call stores the caller's callback in a field that the SDK
 * result handler later reads. A second call made before the first finishes therefore replaces the
 * earlier callback. Login reports either true with the access token string, or false with the SDK
 * error text.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class FacebookManager : Singleton<FacebookManager>
{
    Action<bool,string> loginResult;
    Action shareSuccessCallback;
    Action inviteSuccessCallback;

    public void initialise()
    {
        FB.Init();
    }

    public bool isInitialised()
    {
        return FB.IsInitialized;
    }

    public bool isLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    public string getUserToken()
    {
        return FB.ClientToken;
    }

    public void tryLogin(Action<bool,string> loginResult)
    {
        this.loginResult = loginResult;
        var permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        permissions.Add("user_friends");
        // The three read permissions are requested together, and loginCallback receives the
        // result.
        FB.LogInWithReadPermissions(permissions, loginCallback);
    }

    public void getProfilePicture(string fbid, Action<Texture2D> callback)
    {
        // Requests a 128 by 128 picture for the given id; the callback gets the texture, or null
        // on an error or cancellation.
        FB.API(fbid + "/picture?width=128&height=128", HttpMethod.GET, (result) =>
        {
            ProfilePhotoCallback(result, callback);
        });
    }

    void ProfilePhotoCallback(IGraphResult result, Action<Texture2D> callback)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            callback(result.Texture);
        }
        else
        {
            callback(null);
        }
    }

    void loginCallback(ILoginResult result)
    {
        // Success is judged only by the presence of an access token. Any result without one
        // reports false with result.Error, even when that text is empty.
        if (result.AccessToken != null)
        {
            loginResult(true, result.AccessToken.TokenString);
        }
        else
        {
            loginResult(false, result.Error);
        }
    }

    public void shareGame(Action succesCallback)
    {
        shareSuccessCallback = succesCallback;
        FB.ShareLink(new Uri("https://www.game.example/"), "Play Clone Armies!", string.Empty, null, shareGameResult);
    }

    void shareGameResult(IShareResult result)
    {
        // shareSuccessCallback runs only in the last branch: the share was not cancelled, has no
        // error and has an empty PostId. A result that carries a PostId is only logged.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        }
        else
        {
            // Share succeeded without postID
            shareSuccessCallback();
        }
    }

    public void inviteFriend(Action successCallback)
    {
        inviteSuccessCallback = successCallback;
        FB.Mobile.AppInvite(new Uri("https://fb.me/YOUR_APP_LINK_ID"),null, inviteFriendResult);
    }

    void inviteFriendResult(IAppInviteResult result)
    {
        // The stored invite callback runs when the result is neither cancelled nor carries error
        // text.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Invite error Error: " + result.Error);
        }
        else
        {
            // Invite succeeded
            inviteSuccessCallback();
        }
    }
}
