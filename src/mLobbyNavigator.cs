/*
 * Navigator of the co-op lobby (scene 5): hands ConnectionController the lobby's connection
 * handler, opens the locked dialog or the level detail of a co-op level, accepts an invitation
 * and starts the co-op mission.
 */
using UnityEngine;

public class mLobbyNavigator : SceneNavigator {

    public static mLobbyNavigator instance;

    [SerializeField]
    private mCoopLevelDetailController levelDetail;

    [SerializeField]
    private MissionLockedDialogController coopLockedDialog;

    protected override void Awake() {
        base.Awake();
        instance = this;
        ConnectionController.getInstance().connectionHandler = new mLobbyConnectionHandler();
    }

    public void showCoopLocked(int starsLeft) {
        coopLockedDialog.show(starsLeft);
    }

    public void showCoopDetail(int levelId) {
        levelDetail.showMission(mCoopLevelsSettings.getSettings().getLevel(levelId));
    }

    public void acceptInvitation(Invitation invitation) {
        showCoopDetail(invitation.getLevelId());
        levelDetail.acceptedIvitation(invitation);
    }

    public void StartMission(int levelId) {
        Singleton<SceneTransitionManager>.Instance.goToScene(levelId, null);
    }

    public override void GoBack() {
        Singleton<SceneTransitionManager>.Instance.goToScene(0, null);
    }
}
