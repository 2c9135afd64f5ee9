/*
 * Drives a co-op mission detail panel. showMission fills it with the mission text and the local
 * stars and clone record, and puts it back in the idle state. From there the panel either
 * matchmakes with a random player, invites a friend, or accepts an invitation. Each path moves the
 * ConnectionStage through setStage, which mirrors the stage into an Animator integer. When the
 * panel reaches CONNECTED, it sends the local record. The ready flags of both players are then
 * swapped through mLobbyConnectionHandler, and when both are ready the host sends the start
 * message. startCountdown waits five seconds and then launches the mission; reset and goBack abort
 * this flow at any stage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using PlayFab.ClientModels;

public class mCoopLevelDetailController : MonoBehaviour {

    /// <summary>
    /// Assigned in showMission, so it points to the last panel that was shown.
    /// </summary>
    public static mCoopLevelDetailController instance;

    private mCoopLevelSettings level;
    
    [SerializeField]
    private Text missionName;

    [SerializeField]
    private Text missionDescription;

    [SerializeField]
    private Text uncollectedCoins;

    [SerializeField]
    private Text coPlayerName;
    

    // player record star+clones
    [SerializeField]
    private Text clonesRecord;

    [SerializeField]
    private Image clonesRecordImage;

    [SerializeField]
    private GameObject notCompleted;

    [SerializeField]
    private GameObject star1;

    [SerializeField]
    private GameObject star2;

    [SerializeField]
    private GameObject star3;



    [SerializeField]
    private GameObject coStar1;

    [SerializeField]
    private GameObject coStar2;

    [SerializeField]
    private GameObject coStar3;

    [SerializeField]
    private Text coClonesRecord;

    [SerializeField]
    private Image coClonesRecordImage;

    [SerializeField]
    private GameObject coNotCompleted;


    /// <summary>
    /// Each stage sets the Animator integer "stage": IDLE to 0, CONNECTING to 2, WAITING to 3,
    /// CONNECTED to 4 and COUNTDOWN to 5.
    /// </summary>
    public enum ConnectionStage { IDLE, CONNECTING, WAITING, CONNECTED, COUNTDOWN };
    /// <summary>
    /// True only on the random-matchmaking path. It feeds the Animator bool in WAITING and is
    /// reported when the level starts.
    /// </summary>
    private bool invitedRandom;

    /// <summary>
    /// The field starts at IDLE, the enum's first value, so reset on a fresh panel changes no
    /// Animator value.
    /// </summary>
    private ConnectionStage stage;

    private bool playerReady;
    private bool coplayerReady;

    /// <summary>
    /// Must run before any connection action, because those actions read level.buildIndex.
    /// </summary>
    public void showMission( mCoopLevelSettings level ) {
        instance = this;
        Time.timeScale = 1;
        // The back button stays locked while the panel is open; hide unlocks it.
        mLobbyNavigator.instance.setBackButtonLocked(true);

        // reset runs before the new level is stored, so coroutines and a pending start for the
        // previous mission are stopped first.
        reset();

        this.level = level;

        gameObject.SetActive(true);

        missionName.text = level.levelName;
        missionDescription.text = "COOPERATION MODE\n" + level.levelDescription;
        uncollectedCoins.text = "" + mCoopLevelsProgressManager.getUncollectedCoins(level.buildIndex);

        showStars( mCoopLevelsProgressManager.getStarsAchieved( level.buildIndex ) );
        showCloneRecord( mCoopLevelsProgressManager.getClonesRecord( level.buildIndex ) );
    }

    /// <summary>
    /// Only switches stars on; resetPlayerRecord in hide turns them off. With an amount of 2, star2
    /// and star1 are shown.
    /// </summary>
    private void showStars( int amount ) {
        if( amount > 2 ) {
            star3.SetActive( true );
        }
        if( amount > 1 ) {
            star2.SetActive( true );
        }
        if( amount > 0 ) {
            star1.SetActive( true );
        }
    }

    private void showCloneRecord( int record ) {
        // A record of 0 means the level has never been completed, and it is also the stored
        // default.
        if( record == 0 ) {
            notCompleted.SetActive( true );

            clonesRecord.enabled = false;
            clonesRecordImage.enabled = false;
        }
        else {
            notCompleted.SetActive( false );

            clonesRecord.enabled = true;
            clonesRecordImage.enabled = true;
            clonesRecord.text = "" + record;
        }
    }

    /// <summary>
    /// Does the same as showCloneRecord, but for the other player's slots.
    /// </summary>
    public void showCoplayerCloneRecord( int record ) {
        if( record == 0 ) {
            coNotCompleted.SetActive( true );

            coClonesRecord.enabled = false;
            coClonesRecordImage.enabled = false;
        }
        else {
            coNotCompleted.SetActive( false );

            coClonesRecord.enabled = true;
            coClonesRecordImage.enabled = true;
            coClonesRecord.text = "" + record;
        }
    }

    /// <summary>
    /// Does the same as showStars, but for the other player's stars; resetCoPlayerRecord clears
    /// them.
    /// </summary>
    public void showCoplayerStars( int amount ) {
        if( amount > 2 ) {
            coStar3.SetActive( true );
        }
        if( amount > 1 ) {
            coStar2.SetActive( true );
        }
        if( amount > 0 ) {
            coStar1.SetActive( true );
        }
    }
    

    


    public void setStage( ConnectionStage stage ) {
        // Repeated calls with the current stage are ignored. This keeps the side effects of
        // CONNECTED, the coroutine, the record message and the sound, to one run per entry.
        if( stage == this.stage ) {
            return;
        }
        this.stage = stage;
        switch( stage ) {
            case ConnectionStage.IDLE:
                GetComponent<Animator>().SetInteger( "stage", 0 );
                break;

            case ConnectionStage.CONNECTING:
                GetComponent<Animator>().SetInteger( "stage", 2 );
                break;

            case ConnectionStage.WAITING:
                GetComponent<Animator>().SetBool( "inviteRandom", invitedRandom );
                GetComponent<Animator>().SetInteger( "stage", 3 );
                break;

            case ConnectionStage.CONNECTED:
                StartCoroutine( setCoplayerRoutine() );
                GetComponent<Animator>().SetInteger( "stage", 4 );
                // Sends the local star count and clone record to the other player.
                mLobbyConnectionHandler.instance.sendRecordData( mCoopLevelsProgressManager.getStarsAchieved( level.buildIndex ), mCoopLevelsProgressManager.getClonesRecord( level.buildIndex ) );
                Singleton<mSfxManager>.Instance.playClip(mSfxClip.CONNECTED);
                break;

            case ConnectionStage.COUNTDOWN:
                GetComponent<Animator>().SetInteger( "stage", 5 );
                break;

            default:
                break;
        }
    }



    /// <summary>
    /// Skips a frame, then polls every 0.15 real seconds until ConnectionController has a coplayer,
    /// and only then shows its nickname.
    /// </summary>
    private IEnumerator setCoplayerRoutine() {
        yield return null;
        while( ConnectionController.getInstance().getCoplayer() == null ) {
            yield return new WaitForSecondsRealtime( 0.15f );
        }
        coPlayerName.text = ConnectionController.getInstance().getCoplayer().getNickname();
    }

    public void otherPlayerDisconnected() {
        // reset puts the panel back to IDLE and clears the coplayer name, stars and clone record.
        reset();
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.DISCONNECTED);
    }

    private void reset() {
        // Stops any matchmaking, invite or name routine, and cancels a pending startLevel from a
        // countdown.
        StopAllCoroutines();
        CancelInvoke( "startLevel" );

        resetCoPlayerRecord();

        coPlayerName.text = "PLAYER";

        playerReady = false;
        coplayerReady = false;

        GetComponent<Animator>().SetBool( "ready", false );
        GetComponent<Animator>().SetBool( "coready", false );

        setStage( ConnectionStage.IDLE );
    }



    public void playWithRandomPlayer() {
        StartCoroutine( randomMatchMakingRoutine() );
        Singleton<GlobalCallbacksManager>.Instance.randomCoopSearchStarted(this.level);
    }

    /// <summary>
    /// The callback writes result through the closure, and the loop polls it once per frame.
    /// CONNECTING is shown for at least 0.5 real seconds before WAITING.
    /// </summary>
    private IEnumerator randomMatchMakingRoutine() {
        invitedRandom = true;
        var result = ConnectionController.MatchmakingResult.WAITING;
        setStage( ConnectionStage.CONNECTING );
        // The result starts as WAITING, so the loop below waits until the callback stores another
        // value; any value other than SUCCESS returns the panel to IDLE.
        ConnectionController.getInstance().findRandomCoopMatch( level.buildIndex, ( res ) => { result = res; } );
        yield return new WaitForSecondsRealtime( 0.5f );
        setStage( ConnectionStage.WAITING );
        while( result == ConnectionController.MatchmakingResult.WAITING ) {
            yield return null;
        }
        if( result == ConnectionController.MatchmakingResult.SUCCESS ) {
            setStage( ConnectionStage.CONNECTED );
        }
        else {
            setStage( ConnectionStage.IDLE );
        }
    }
    /// <summary>
    /// Callback for acceptInvitation: on success the stage jumps straight to CONNECTED, otherwise
    /// it returns to IDLE.
    /// </summary>
    private void joinInvitedRoom( bool success ) {
        if( success ) {
            setStage( ConnectionStage.CONNECTED );
        } else {
            setStage( ConnectionStage.IDLE );
        }
    }
    public void playWithInvitedPlayer() {
        // Subscribes before the selection screen opens. inviteFriend unsubscribes at once, so one
        // selection sends at most one invite.
        FriendsSelectionController.selectionCallback += inviteFriend;
        SceneNavigator.Instance.showFriendSelection();
    }
    private void inviteFriend( FriendInfo friend ) {
        FriendsSelectionController.selectionCallback -= inviteFriend;
        mLobbyNavigator.instance.setBackButtonLocked(true);
        // A null friend ends the flow after the back button has been locked again.
        if( friend == null ) {
            return;
        }
        StartCoroutine( inviteFriendRoutine( friend ) );
        Singleton<GlobalCallbacksManager>.Instance.inviteCoopStarted(level);

    }
    private IEnumerator inviteFriendRoutine( FriendInfo friend ) {
        invitedRandom = false;
        // The friend's name is shown at once, before any connection exists.
        coPlayerName.text = friend.TitleDisplayName;
        var result = ConnectionController.MatchmakingResult.WAITING;
        // The invite is sent before CONNECTING is shown. That stage lasts at least one real
        // second, and the result is then polled every 0.1 seconds.
        ConnectionController.getInstance().invitePlayer( level.buildIndex, friend.FriendPlayFabId, ( res ) => { result = res; } );
        setStage( ConnectionStage.CONNECTING );
        yield return new WaitForSecondsRealtime( 1f );
        setStage( ConnectionStage.WAITING );
        while( result == ConnectionController.MatchmakingResult.WAITING ) {
            yield return new WaitForSecondsRealtime( 0.1f );
        }
        if( result == ConnectionController.MatchmakingResult.SUCCESS ) {
            setStage( ConnectionStage.CONNECTED );
        }
        else {
            setStage( ConnectionStage.IDLE );
        }
    }

    /// <summary>
    /// Accepting an invitation skips WAITING: the stage goes from CONNECTING to CONNECTED or to
    /// IDLE through joinInvitedRoom.
    /// </summary>
    public void acceptedIvitation( Invitation invitation ) {
        invitedRandom = false;
        setStage( ConnectionStage.CONNECTING );
        ConnectionController.getInstance().acceptInvitation( invitation, joinInvitedRoom );
    }
  
    public void startCountdown() {
        // The lobby's handler is let go: what the other player sends from now on waits for the mission's handler.
        ConnectionController.getInstance().connectionHandler = null;
        setStage( ConnectionStage.COUNTDOWN );
        // Both ready flags are forced on in the Animator for the countdown.
        GetComponent<Animator>().SetBool( "ready", true );
        GetComponent<Animator>().SetBool( "coready", true );
        // Invoke runs on scaled time; showMission sets timeScale to 1 before this point. reset
        // cancels this call by its name.
        Invoke( "startLevel", 5 );
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.COUNTDOWN);
    }
    private void startLevel() {
        mLobbyNavigator.instance.StartMission( level.buildIndex );
        Singleton<GlobalCallbacksManager>.Instance.coopGameStarted(level.buildIndex, invitedRandom);
    }

    /// <summary>
    /// The host argument tells which side changed: if it matches the local isHost, the change
    /// belongs to this player, otherwise to the coplayer. For example, a host device that receives
    /// host=true updates its own flag. Changes are ignored once the countdown has started.
    /// </summary>
    public void readyChanged( bool host, bool ready ) {
        if( stage == ConnectionStage.COUNTDOWN ) {
            return;
        }
        if( host == ConnectionController.getInstance().isHost() ) {
            playerReady = ready;
            GetComponent<Animator>().SetBool( "ready", ready );
        }
        else {
            coplayerReady = ready;
            GetComponent<Animator>().SetBool( "coready", ready);
            // The ready sound plays only while the local player has not marked ready yet.
            if(!playerReady)
                Singleton<mSfxManager>.Instance.playClip(mSfxClip.READY);
        }
        // Only the host sends the start message, and only once both flags are true.
        if( ConnectionController.getInstance().isHost() && playerReady && coplayerReady ) {
            mLobbyConnectionHandler.instance.sendStartingMessage();
        }
    }

    public void setReadyPressed() {
        // Sends the opposite of the current local flag. The flag itself is not changed here;
        // readyChanged updates it.
        mLobbyConnectionHandler.instance.sendReadyMessage( ConnectionController.getInstance().isHost(), !(playerReady));
    }

    public void goBack() {
        // The back action does nothing while connecting or counting down.
        if( stage == ConnectionStage.CONNECTING || stage == ConnectionStage.COUNTDOWN ) {
            
        }
        else if( stage == ConnectionStage.WAITING || stage == ConnectionStage.CONNECTED ) {
            // From WAITING or CONNECTED, back leaves the room or cancels matchmaking and returns
            // to IDLE; from IDLE, it closes the panel.
            invitedRandom = false;
            setStage( ConnectionStage.IDLE );
            ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking();
        }
        else {
            hide();
        }
    }

    private void resetCoPlayerRecord() {
        // Passing 0 shows the not-completed marker and hides the coplayer's clone count.
        showCoplayerCloneRecord( 0 );
        coStar1.SetActive( false );
        coStar2.SetActive( false );
        coStar3.SetActive( false );
    }

    private void resetPlayerRecord() {
        star1.SetActive( false );
        star2.SetActive( false );
        star3.SetActive( false );
    }

    /// <summary>
    /// Clears both records, because the show methods only ever switch stars on.
    /// </summary>
    public void hide() {
        resetPlayerRecord();
        resetCoPlayerRecord();
        mLobbyNavigator.instance.setBackButtonLocked( false );
        gameObject.SetActive( false );
    }
}
