/*
 * Lets the player pick a friend from their PlayFab friend list, or search for players and add them
 * as friends, and reports the pick through the static selectionCallback. Start fills the friend
 * list. Typing in addFriendQuery swaps the friends panel for search results, and adding a player
 * clears the search and reloads the list. The query text acts as the mode flag: while it is
 * non-empty, back cancels the search; otherwise back closes the panel and reports null.
 * selectionCallback must be set before the panel opens, because hide and friendSelected both
 * invoke it.
 */
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendsSelectionController : PanelNavigator {

    public static FriendsSelectionController instance;
    /// <summary>
    /// Send null if user aborts
    /// </summary>
    public static Action<FriendInfo> selectionCallback;

    [SerializeField]
    private GameObject friendCardTemplate, connecting, nofriends;
    /// <summary>
    /// Clones made from friendCardTemplate for the current list; they are destroyed and replaced on
    /// every reload, so entries never pile up.
    /// </summary>
    private List<GameObject> renderedFriends = new List<GameObject>();

    [SerializeField]
    private GameObject addPlayerCardTemplate;
    [SerializeField]
    private InputField addFriendQuery;
    [SerializeField]
    private GameObject searching, noResultsFound, addingFriend;
    /// <summary>
    /// Cards for the latest search; null when no search is running, which the null checks in
    /// searchPlayers and stopSearch rely on.
    /// </summary>
    private List<AddPlayerCardController> currentSearchResultCards;

    [SerializeField]
    private GameObject friendsPanel, searchResultsPanel;

    [SerializeField]
    private Sprite backSprite, cancelSprite;
    [SerializeField]
    private Image backButton;

    private void Awake() {
        instance = this;
    }

    protected override void Start() {
        base.Start();

        renderFriendCards();

        addPlayerCardTemplate.SetActive(false);
    }

    /// <summary>
    /// The template stays in the scene, hidden, as the source for clones, which are placed under
    /// its parent.
    /// </summary>
    private void renderFriendCards() {
        friendCardTemplate.SetActive(false);
        nofriends.SetActive(false);
        connecting.SetActive(true);

        foreach (GameObject card in renderedFriends) {
            Destroy(card);
        }
        renderedFriends = new List<GameObject>();

        // Results arrive later in friendsResult, and the connecting indicator stays up until then.
        Singleton<mPlayfabManager>.Instance.getFriendList(friendsResult);
    }

    #region Loading and showing available friends
    private void friendsResult(List<FriendInfo> friends) {
        connecting.SetActive(false);

        // A null list is treated like an empty one: only the no-friends message shows.
        if (friends == null) {
            nofriends.SetActive(true);
            return;
        }

        foreach (FriendInfo info in friends) {
            GameObject card = Instantiate(friendCardTemplate, friendCardTemplate.transform.parent);
            card.GetComponent<FriendCardController>().initialise(info);
            renderedFriends.Add(card);
        }

        nofriends.SetActive(renderedFriends.Count == 0);
    }
    #endregion

    /// <summary>
    /// While a query is typed, back only cancels the search and keeps the panel open; with an empty
    /// query it reports null to the caller before the exit transition.
    /// </summary>
    public override void hide() {
        if (addFriendQuery.text.Length > 0) {
            stopSearch();
        } else {
            selectionCallback(null);
            base.hide();
        }
    }

    public void friendSelected(FriendInfo friend) {
        selectionCallback(friend);
        base.hide();
    }

    #region Adding friends part
    public void addFriendQueryChanged(string value) {
        if (value.Length > 0) {
            backButton.sprite = cancelSprite;

            searchPlayers();
        } else {
            stopSearch();
        }
    }

    /// <summary>
    /// Cards from the previous query are finished before the new request, so two queries' results
    /// are never mixed.
    /// </summary>
    private void searchPlayers() {
        if (currentSearchResultCards != null) {
            foreach (AddPlayerCardController card in currentSearchResultCards) {
                card.finish();
            }
        }
        currentSearchResultCards = new List<AddPlayerCardController>();

        Singleton<mPlayfabManager>.Instance.findPlayers(addFriendQuery.text, searchPlayersResult);

        searchResultsPanel.SetActive(true);
        friendsPanel.SetActive(false);
        connecting.SetActive(false);
        searching.SetActive(true);
        noResultsFound.SetActive(false);
    }
    /// <summary>
    /// Each keystroke sends its own request, so replies can arrive late: after typing "a" then
    /// "ab", the reply for "a" no longer matches the field and is dropped, as is any reply arriving
    /// after stopSearch cleared the field. Null entries, accounts without a display name and the
    /// player's own account are skipped.
    /// </summary>
    private void searchPlayersResult(List<UserAccountInfo> results, string query) {
        if (!query.Equals(addFriendQuery.text)) {
            return;
        }

        searching.SetActive(false);

        foreach (UserAccountInfo info in results) {
            if (info == null || string.IsNullOrEmpty(info.TitleInfo.DisplayName) || info.PlayFabId.Equals(Singleton<mPlayfabManager>.Instance.getPlayfabId())) {
                continue;
            }

            GameObject card = Instantiate(addPlayerCardTemplate, addPlayerCardTemplate.transform.parent);
            AddPlayerCardController controller = card.GetComponent<AddPlayerCardController>();
            controller.initialise(info);
            currentSearchResultCards.Add(controller);
        }

        noResultsFound.SetActive(currentSearchResultCards.Count == 0);
    }

    /// <summary>
    /// Result cards are hidden and the query is locked until the request returns; the same clean-up
    /// runs on either result, closing the search and reloading the friend list.
    /// </summary>
    public void addFriend(string id) {
        foreach (AddPlayerCardController card in currentSearchResultCards) {
            card.gameObject.SetActive(false);
        }

        addingFriend.SetActive(true);
        addFriendQuery.interactable = false;

        Singleton<mPlayfabManager>.Instance.addFriend(id, (bool succes) => {
            addingFriend.SetActive(false);
            addFriendQuery.interactable = true;

            stopSearch();
            renderFriendCards();
        });
    }

    private void stopSearch() {
        addFriendQuery.text = string.Empty;
        searchResultsPanel.SetActive(false);
        friendsPanel.SetActive(true);
        backButton.sprite = backSprite;

        if (currentSearchResultCards != null) {
            foreach (AddPlayerCardController card in currentSearchResultCards) {
                card.finish();
            }
        }

        currentSearchResultCards = null;
    }
    #endregion
}
