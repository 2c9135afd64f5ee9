/*
 * Fills one invitation card with the mission name, description, local stars and inviter's name,
 * and sends accept or decline to the lobby or the invitations manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class mInvitationCardController : MonoBehaviour {

    private Invitation invite;

    [SerializeField]
    private Text missionName;

    [SerializeField]
    private Text coplayerName;

    [SerializeField]
    private Text missionSubtext;

    [SerializeField]
    private GameObject[] stars;

    public void setup( Invitation invite) {
        this.invite = invite;
        gameObject.SetActive(true);
        missionName.text = mCoopLevelsSettings.getSettings().getLevel( invite.getLevelId() ).levelName;
        missionSubtext.text = mCoopLevelsSettings.getSettings().getLevel( invite.getLevelId() ).levelDescription;
        // Star i is shown when more than i stars were achieved, so 2 stars show the first two
        // objects.
        for( int i = 0; i < stars.Length; i ++ ) {
            stars[i].SetActive(mCoopLevelsProgressManager.getStarsAchieved(invite.getLevelId()) > i);
        }
        coplayerName.text = invite.getInviterName();
    }

    public void accept() {
        // The invitations panel is closed before the lobby handles the acceptance.
        mInvitationsPanelController.instance.hide();
        mLobbyNavigator.instance.acceptInvitation( invite );
    }

    public void decline() {
        mInvitationsManager.Instance.declineInvitation( invite );
    }
}
