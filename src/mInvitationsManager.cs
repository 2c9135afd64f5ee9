/*
 * Polls PlayFab for multiplayer invitations while checking is on and the user is logged in. It
 * keeps the list of current invitations in step with the last reply and raises onNewInvitation
 * whenever that list changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class mInvitationsManager : Singleton<mInvitationsManager> {

    private const float CHECK_INTERVAL = 4;

    private bool checking;
    /// <summary>
    /// Starts at 0, so the first poll happens only once more than four real seconds have passed
    /// since startup.
    /// </summary>
    private float lastCheckTime;

    private List<Invitation> currentInvitations = new List<Invitation>();

    public static System.Action onNewInvitation;

    public void startChecking() {
        checking = true;
    }

    public void stopChecking() {
        checking = false;
    }

    public List<Invitation> getCurrentInvitations() {
        return currentInvitations;
    }

    public void declineInvitation( Invitation invite ) {
    }

    private void Update() {
        if( checking && AccountManager.Instance.isUserLoggedIn() && Time.realtimeSinceStartup > lastCheckTime + CHECK_INTERVAL ) {
            lastCheckTime = Time.realtimeSinceStartup;
            // The reply arrives asynchronously; the list is updated only when it comes back.
            mPlayfabManager.Instance.getMultiplayerInvites( ( invites ) => updateInvitations( invites ) );
        }
    }

    private void updateInvitations( List<Invitation> invites ) {
        // This flag is set on additions and also on removals, so listeners hear about any change,
        // not only new invitations.
        bool newinv = false;

        var toRemove = new List<Invitation>();
        foreach( var inv in currentInvitations ) {
            // Matching relies on the list's Contains comparison for Invitation; entries missing
            // from the reply are collected first and removed afterwards, so the list is not
            // changed while it is being iterated.
            if( !invites.Contains( inv ) ) {
                toRemove.Add( inv );
                newinv = true;
            }
        }
        foreach( var inv in toRemove ) {
            currentInvitations.Remove( inv );
        }

        foreach( var inv in invites ) {
            if( !currentInvitations.Contains( inv ) ) {
                currentInvitations.Add( inv );
                newinv = true;
            }
        }

        if( newinv && onNewInvitation != null ) {
            onNewInvitation();
        }
    }
}
