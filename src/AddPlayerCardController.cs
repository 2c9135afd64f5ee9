/*
 * Shows one searchable player as a card with a display name and a built-in avatar, and forwards
 * the add action to FriendsSelectionController; initialise must run before add, because add reads
 * the stored player.
 */
using UnityEngine.UI;
using PlayFab.ClientModels;
using UnityEngine;

public class AddPlayerCardController : MonoBehaviour {

    private UserAccountInfo player;

    [SerializeField]
    private Text nickname;

    [SerializeField]
    private Image profilePicture;

    [SerializeField]
    private Sprite[] defaultProfilePictures;

    public void initialise( UserAccountInfo player ) {
        gameObject.SetActive(true);
        this.player = player;
        nickname.text = player.TitleInfo.DisplayName;
        setDefaultPicture();
    }

    private void setDefaultPicture() {
        // The generator is seeded from the PlayFab id's hash, so repeated calls for the same
        // player pick the same sprite, and Next's upper bound is exclusive, which keeps the index
        // inside the array.
        int pictureIndex = new System.Random( player.PlayFabId.GetHashCode() ).Next( 0, defaultProfilePictures.Length );
        profilePicture.sprite = defaultProfilePictures[pictureIndex];
        profilePicture.enabled = true;
    }

    public void add() {
        FriendsSelectionController.instance.addFriend( player.PlayFabId );
    }

    public void finish() {
        Destroy( gameObject );
    }
}
