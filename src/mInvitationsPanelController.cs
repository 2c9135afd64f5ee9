/*
 * Shows a panel with one card per current invitation and rebuilds the cards whenever the
 * invitations manager reports a change. Opening it scales the hideObjects to zero and locks the
 * back button; hide reverses both and unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

public class mInvitationsPanelController : MonoBehaviour {

    public static mInvitationsPanelController instance;

    [SerializeField]
    private GameObject[] hideObjects;

    [SerializeField]
    private mInvitationCardController invitationTemplate;

    [SerializeField]
    private GameObject noInvitationsPanel;

    private List<GameObject> renderedInvitations = new List<GameObject>();

    public void show() {
        instance = this;

        gameObject.SetActive( true );
        mLobbyNavigator.instance.setBackButtonLocked( true );
        foreach(var game in hideObjects ) {
            // Scaling to zero hides these objects while keeping them active.
            game.transform.localScale = new Vector3( 0, 0, 0 );
        }

        // The subscription lasts until hide; each change rebuilds every card.
        mInvitationsManager.onNewInvitation += renderInvitations;
        renderInvitations();
    }

    private void renderInvitations() {

        // Cards already destroyed are skipped by the null check.
        foreach( var game in renderedInvitations ) {
            if( game != null ) {
                Destroy( game );
            }
        }
        renderedInvitations = new List<GameObject>();

        // The template stays inactive; setup activates each clone instead.
        invitationTemplate.gameObject.SetActive( false );

        foreach( var invite in Singleton<mInvitationsManager>.Instance.getCurrentInvitations() ) {
            var game = Instantiate( invitationTemplate.gameObject );
            // Passing false keeps each clone's local layout under the template's parent.
            game.transform.SetParent( invitationTemplate.transform.parent, false );
            game.GetComponent<mInvitationCardController>().setup( invite );
            renderedInvitations.Add( game );
        }

        if( renderedInvitations.Count > 0 ) {
            noInvitationsPanel.SetActive( false );
        }
        else {
            noInvitationsPanel.SetActive( true );
        }
    }

    public void hide() {
        gameObject.SetActive( false );
        mLobbyNavigator.instance.setBackButtonLocked( false );
        foreach( var game in hideObjects ) {
            game.transform.localScale = new Vector3( 1, 1, 1 );
        }
        mInvitationsManager.onNewInvitation -= renderInvitations;
    }

    private void LateUpdate() {
        // LateUpdate runs only while the panel is active, so Escape closes an open panel only.
        if( Input.GetKeyDown( KeyCode.Escape ) ) {
            hide();
        }
    }

}
