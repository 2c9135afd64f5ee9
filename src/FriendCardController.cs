/*
 * Fills a friend card with a picture, a name and a last-online label. It asks FacebookManager for
 * the picture, or falls back to a built-in sprite picked from the friend's id. It then polls
 * mPlayfabManager for the last online time again and again. The activated flag is set in
 * initialise and cleared in OnDestroy. Both asynchronous callbacks check it, so replies that
 * arrive after the card is destroyed change nothing. A check that returns early also ends the
 * polling loop, because only a handled reply schedules the next request.
 */
using UnityEngine.UI;
using PlayFab.ClientModels;
using UnityEngine;
using System;

public class FriendCardController : MonoBehaviour {

    /// <summary>
    /// Set to true in initialise and to false in OnDestroy. It is the guard that both asynchronous
    /// callbacks read.
    /// </summary>
    private bool activated;

    [SerializeField]
    private Text userName;

    [SerializeField]
    private Text statusText;

    [SerializeField]
    private Image profilePicture;

    private FriendInfo friend;

    [SerializeField]
    private Sprite[] defaultProfilePictures;

    public void initialise( FriendInfo friend ) {
        gameObject.SetActive( true );
        this.friend = friend;
        activated = true;
        // A picture is requested only when a non-empty Facebook id exists; otherwise the default
        // sprite is set right away.
        if( friend.FacebookInfo != null && !String.IsNullOrEmpty( friend.FacebookInfo.FacebookId ) ) {
            FacebookManager.Instance.getProfilePicture( friend.FacebookInfo.FacebookId, setPicture );
        }
        else {
            setDefaultPicture();
        }
        setName( friend );
        requestOnlineStatus();
    }

    private void setPicture( Texture2D pic ) {
        if( !activated ) {
            return;
        }
        // A null texture from the picture request falls back to the same id-seeded default sprite.
        if( pic == null ) {
            setDefaultPicture();
        }
        else {
            // The sprite covers the whole texture, with the pivot at its centre.
            profilePicture.sprite = Sprite.Create( pic, new Rect( 0.0f, 0.0f, pic.width, pic.height ), new Vector2( 0.5f, 0.5f ) );
            profilePicture.enabled = true;
        }
    }

    private void requestOnlineStatus() {
        mPlayfabManager.Instance.getLastUserOnlineTime( friend.FriendPlayFabId, updateOnlineStatus );
    }

    private void setDefaultPicture() {
        // Seeding from the id's hash makes repeated calls for one friend choose the same sprite.
        int pictureIndex = new System.Random( friend.FriendPlayFabId.GetHashCode() ).Next( 0, defaultProfilePictures.Length );
        profilePicture.sprite = defaultProfilePictures[pictureIndex];
        profilePicture.enabled = true;
    }

    private void setName( FriendInfo friend ) {
        // A name needs at least two characters; a one-character name counts as missing.
        if( friend.TitleDisplayName != null && friend.TitleDisplayName.Length > 1 ) {
            userName.text = friend.TitleDisplayName;
        }
        else if( friend.FacebookInfo != null && friend.FacebookInfo.FullName != null && friend.FacebookInfo.FullName.Length > 1 ) {
            userName.text = friend.FacebookInfo.FullName;
        }
        else {
            // With neither name usable, the card removes itself; OnDestroy then clears activated,
            // so pending callbacks ignore it.
            Destroy( gameObject );
        }
    }

    public void selected() {
        FriendsSelectionController.instance.friendSelected( friend );
    }

    private void OnDestroy() {
        activated = false;
    }

    private void updateOnlineStatus( ulong lastOnlineTime ) {
        if( !activated ) {
            return;
        }

        // Dividing by 1000 puts the value on the same scale as the thresholds below, which are
        // written as second counts. For example, 400000 becomes 400, which fails the 120 and 300
        // tests and passes the 900 test, so the label is "10 MINUTES AGO".
        lastOnlineTime /= 1000;

        if( lastOnlineTime < 2 * 60 ) {
            statusText.text = "ONLINE";
        }
        else if( lastOnlineTime < 5 * 60 ) {
            statusText.text = "5 MINUTES AGO";
        }
        else if( lastOnlineTime < 15 * 60 ) {
            statusText.text = "10 MINUTES AGO";
        }
        else if( lastOnlineTime < 30 * 60 ) {
            statusText.text = "30 MINUTES AGO";
        }
        else if( lastOnlineTime < 60 * 60 + 5 * 60 ) {
            statusText.text = "1 HOUR AGO";
        }
        else if( lastOnlineTime < 2 * 60 * 60 + 10 * 60 ) {
            statusText.text = "2 HOURS AGO";
        }
        else if( lastOnlineTime < 5 * 60 * 60 ) {
            statusText.text = "5 HOURS AGO";
        }
        else if( lastOnlineTime < 24 * 60 * 60 + 60 * 60 ) {
            statusText.text = "1 DAY AGO";
        }
        else if( lastOnlineTime < 2 * 24 * 60 * 60 + 4 * 60 * 60 ) {
            statusText.text = "2 DAYS AGO";
        }
        else if( lastOnlineTime < 3 * 24 * 60 * 60 ) {
            statusText.text = "3 DAYS AGO";
        }
        else if( lastOnlineTime < 5 * 24 * 60 * 60 ) {
            statusText.text = "5 DAYS AGO";
        }
        else if( lastOnlineTime < 8 * 24 * 60 * 60 ) {
            statusText.text = "1 WEEK AGO";
        }
        else if( lastOnlineTime < 15 * 24 * 60 * 60 ) {
            statusText.text = "2 WEEKS AGO";
        }
        else if( lastOnlineTime < 35 * 24 * 60 * 60 ) {
            statusText.text = "1 MONTH AGO";
        }
        else if( lastOnlineTime < 100 * 24 * 60 * 60 ) {
            statusText.text = "3 MONTHS AGO";
        }
        else {
            statusText.text = "1 YEAR AGO";
        }

        // Schedules the next status request. The loop keeps running only while replies reach an
        // active card.
        Invoker.InvokeDelayed( new Invokable( requestOnlineStatus ), 5 );
    }
}
