/*
 * Runs the friends search, the Facebook link and share, and the cloud save through the menu,
 * against a StandInServer.Server and its rooms. The constructor starts them for each test and
 * points StandInServer.Settings at the server's port. Dispose then clears the Facebook id, leaves
 * any room, stops the rooms and the server, and resets the player, so no test inherits another's
 * connection or log-in. Every test builds its players with firstStart, which makes a new profile
 * and logs in by e-mail. Several profiles in one test can therefore act as separate phones sharing
 * one server.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10, 3 and 5: friends, Facebook and the cloud save from the menu, against the stand-in server started here.</summary>
public class FriendsTests : IDisposable
{
    readonly StandInServer.Server server;

    public FriendsTests()
    {
        // Start is given 0 and the port is read back from server.Port, so the game's settings
        // follow whatever port the server was given.
        server = StandInServer.Server.Start(0);
        StandInServer.Settings.Port = server.Port;
        StandInServer.Rooms.Start(0);
    }

    public void Dispose()
    {
        // Setting the variable to null removes it, so the next test's log-in dialog finds no
        // Facebook id left by the Facebook test.
        Environment.SetEnvironmentVariable("STANDIN_FACEBOOK_ID", null);
        // The room and matchmaking are left before the rooms and server stop, so the game side
        // lets go first and the server side goes down after.
        ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking();
        StandInServer.Rooms.Stop();
        server.Stop();
        StandInPlayer.Reset();
    }

    static string screen() { return StandInConsole.Screen(); }

    /// <summary>A first start on a new phone: the log-in dialog, an account for a new e-mail, the nickname panel.</summary>
    static void firstStart(string profile, string email, string nickname)
    {
        GameRun.NewProfile(profile);
        GameRun.Start(0);
        // The five-second wait lets the setup reach its log-in dialog before the fields are
        // filled; the first input field takes the e-mail and the second the password.
        GameRun.Type("wait 5", "tap InputField#0.set_text " + email, "tap InputField#1.set_text secret1", "tap LoginDialogController.loginWithEmail");
        // A null nickname skips the panel, for a log-in to an account that already has a nickname,
        // as the cloud-save test does on its second phone.
        if (nickname != null) GameRun.Type("tap InputField#0.set_text " + nickname, "tap mNicknamePanelController.setNickname", "wait 2");
    }

    [Fact]
    public void PlayersFoundByNameOrEmailAreAddedAndListedWithTheirOnlineState()
    {
        firstStart("bob", "bob@friends.test", "Bob");
        firstStart("ann", "ann@friends.test", "Ann");
        // Multiplayer is unlocked on the progress directly, so the co-op card can be reached
        // without paying for it in the menu.
        Singleton<mUserProgressManager>.Instance.setMultiplayerUnlocked(true);
        GameRun.Type("tap MainMenuNavigator.GoPlayMulti", "tap mCoopLevelCardController#0.clicked", "tap mCoopLevelDetailController.playWithInvitedPlayer");
        Assert.Contains("Friends/NoFriends: NO FRIENDS YET", screen());

        GameRun.Type("tap InputField#0.set_text Bob");
        Assert.Contains("Search/Results/PlayerCard(Clone)/Name: Bob", screen());
        GameRun.Type("tap AddPlayerCardController.add");
        Assert.Contains("Friends/List/FriendCard(Clone)/Name: Bob", screen());
        Assert.Contains("Friends/List/FriendCard(Clone)/Status: ONLINE", screen());

        // The e-mail finds the same player card as the nickname did, so the search looks at both.
        GameRun.Type("tap InputField#0.set_text bob@friends.test");
        Assert.Contains("Search/Results/PlayerCard(Clone)/Name: Bob", screen());
        GameRun.Type("tap InputField#0.set_text ann@friends.test"); // the player's own account is no result
        Assert.Contains("Search/NoResults: NO PLAYER FOUND", screen());
    }

    [Fact]
    public void FacebookLinkedToTheAccountLogsInOnANewPhoneAndPaysForOneShareOnly()
    {
        Environment.SetEnvironmentVariable("STANDIN_FACEBOOK_ID", "ann.fb");
        firstStart("phone", "ann@facebook.test", "Ann");
        // The account id is kept so the Facebook log-in on the second profile can be shown to
        // reach this same account.
        string account = Singleton<mPlayfabManager>.Instance.getPlayfabId();
        GameRun.Type("tap TopBarController.settingsPressed", "tap FacebookLinkButtonController.linkAccount");
        Assert.Contains("Message: Facebook account connected", screen());
        GameRun.Type("tap SettingsDialogController.hide");

        int coins = CurrencyManager.GetCurrentMoney();
        GameRun.Type("tap FacebookShareButtonController.clicked");
        Assert.Equal(coins + 100, CurrencyManager.GetCurrentMoney());
        // After the one paid share the button answers no tap, and the console reports that no
        // button calls it.
        Assert.Contains("No button calls FacebookShareButtonController", GameRun.Type("tap FacebookShareButtonController.clicked"));
        // A reset and a start on the same profile must keep the share spent, and the coins stay at
        // the old balance plus 100.
        StandInPlayer.Reset();
        GameRun.Start(0);
        Assert.Contains("No button calls FacebookShareButtonController", GameRun.Type("tap FacebookShareButtonController.clicked"));
        Assert.Equal(coins + 100, CurrencyManager.GetCurrentMoney());

        // A new profile folder, with the Facebook id still set, is the second phone; its Facebook
        // log-in must bring back the account and its nickname.
        GameRun.NewProfile("new-phone");
        GameRun.Start(0);
        GameRun.Type("wait 5", "tap LoginDialogController.loginWithFacebook", "wait 2");
        Assert.Equal(account, Singleton<mPlayfabManager>.Instance.getPlayfabId());
        Assert.Equal("Ann", Singleton<mPlayfabManager>.Instance.getNickname());
    }

    [Fact]
    public void ProgressSavedOnMissionSelectIsRecoveredOnANewPhone()
    {
        firstStart("phone", "cloud@save.test", "Cloudy");
        // The 340 coins and a star on mission 6 give the cloud save something to carry to the
        // second phone.
        CurrencyManager.AddMoney(340);
        LevelsProgressManager.trackLevelCompleted(6, 1, 40f);
        int stars = LevelsProgressManager.getStarsAchieved(6);
        Assert.True(stars > 0);
        // The save is made when mission select opens; the scene check confirms the game reached
        // scene 1 before the second profile logs in.
        GameRun.Type("wait 180", "tap MainMenuNavigator.GoToMissions", "wait 2");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

        // The same e-mail on a fresh profile, with no nickname step, must bring back 340 coins and
        // the same stars from the server.
        firstStart("new-phone", "cloud@save.test", null);
        Assert.Equal(340, CurrencyManager.GetCurrentMoney());
        Assert.Equal(stars, LevelsProgressManager.getStarsAchieved(6));
    }
}
