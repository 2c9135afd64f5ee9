/*
 * Starts invitation polling and flags the button when invitations wait. A new invitation plays a
 * sound and starts the pulse, and checkState, which calls itself again every 1 unit through
 * Invoker, keeps the pulse in step with the count of current invitations.
 */
using UnityEngine;

public class mInvitationButtonController : MonoBehaviour {

    [SerializeField]
    private GameObject notification;
    [SerializeField]
    private Animator animator;

    private bool pulsing;

    private void Start() {
        mInvitationsManager.onNewInvitation += newInv;
        Singleton<mInvitationsManager>.Instance.startChecking();
        checkState();
    }

    private void newInv() {
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.INVITATION);
        setPulsing( true );
    }

    private void setPulsing( bool on ) {
        pulsing = on;
        notification.SetActive( on );
        animator.SetBool( "Pulsing", on );
    }

    private void checkState() { // checks for pending invitations
        if( !pulsing && Singleton<mInvitationsManager>.Instance.getCurrentInvitations().Count > 0 ) {
            setPulsing( true );
        }
        else if( pulsing && Singleton<mInvitationsManager>.Instance.getCurrentInvitations().Count == 0 ) {
            setPulsing( false );
        }

        Invoker.InvokeDelayed( new Invokable( checkState ), 1 );
    }

    private void OnDestroy() {
        // The unsubscribe runs only while the manager still exists, so polling stops together with
        // this button.
        if( Singleton<mInvitationsManager>.Instance != null ) {
            Singleton<mInvitationsManager>.Instance.stopChecking();
            mInvitationsManager.onNewInvitation -= newInv;
        }
    }
}
