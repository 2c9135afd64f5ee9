/*
 * Drives scene 0 from a cold start: the setup and its ads choice, the e-mail log-in with account
 * creation, its errors and skip, the nickname panel, the main menu's exit panel and co-op unlock,
 * the top bar, and settings kept across a restart. Tests that need the network run their body
 * inside online, which keeps a StandInServer.Server and its rooms up for that body only. The
 * others call offline, which points the game at a port with no listener. start runs frames in a
 * fixed order until the setup has shown its dialog or finished, and every test starts from a new
 * profile.
 */
using System;
using System.Net;
using System.Net.Sockets;
using StandInServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The start (scene 0's setup, log-in, nickname) and the menus (main menu, top bar, settings), from scene 0.</summary>
public class MenuTests
{
    /// <summary>Runs the body with the stand-in server and its rooms up, the game pointed at them.</summary>
    private static void online(Action body)
    {
        // The using block disposes the server and finally stops the rooms even when the body
        // throws, so a failed assert leaves nothing running for the next test.
        using (Server server = Server.Start(0))
        {
            Settings.Port = server.Port;
            Rooms.Start(0);
            try { body(); }
            finally { Rooms.Stop(); }
        }
    }

    /// <summary>Points the game at a port where nothing listens (the rooms at the one after it).</summary>
    private static void offline()
    {
        // Binding to port 0 makes the system pick a free port; the listener is stopped at once, so
        // nothing listens there when the game connects.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Settings.Port = port;
        Rooms.Port = 0;
    }

    /// <summary>Starts at scene 0 and runs the setup until it offers its dialog (or is done).</summary>
    private static void start()
    {
        // Four seconds, then until nothing is pending, then two more seconds, so the setup's
        // dialog is up before the first tap.
        GameRun.Start(0);
        StandInPlayer.RunFor(4f);
        StandInPlayer.RunUntilIdle();
        StandInPlayer.RunFor(2f);
    }

    private static void startOfflineMenu(string profile)
    {
        offline();
        GameRun.NewProfile(profile);
        start();
        // The offline start asks for the ads choice; refusing it and waiting three seconds leaves
        // the main menu on screen.
        GameRun.Type("tap AdsEnablingDialogController.enableAds false", "wait 3");
    }

    private static string login(string email, string password)
    {
        // Field 0 takes the e-mail and field 1 the password; the closing screen command puts the
        // screen into the returned text, so callers can look for the message shown.
        return GameRun.Type("tap UnityEngine.UI.InputField#0.set_text " + email, "tap UnityEngine.UI.InputField#1.set_text " + password,
            "tap LoginDialogController.loginWithEmail", "screen");
    }

    private static string screen() { return GameRun.Type("screen"); }

    [Fact]
    public void OfflineStartOffersTheAdsChoiceThenLeavesTheMenuUsable()
    {
        startOfflineMenu("offline");

        // loaded stays true after the setup object is gone, which the next line checks.
        Assert.True(SetupController.loaded);
        Assert.Null(GameRun.Find<SetupController>());
        Assert.Null(GameRun.Find<LoginDialogController>());
        Assert.True(mAdsManager.Instance.hasSetAds());
        Assert.False(mAdsManager.Instance.isAdsOn());
        Assert.True(FacebookManager.Instance.isInitialised());
        Assert.NotNull(GameRun.Find<QuestsManager>());
        Assert.False(AccountManager.Instance.isUserLoggedIn());
        Assert.Contains("TopBar(Clone)/Header: Menu", screen());
        // Escape backs out of mission select, then out of the shop, each time to scene 0.
        GameRun.Type("tap MainMenuNavigator.GoToMissions", "key Escape", "tap MainMenuNavigator.GoToShop", "key Escape");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex); // the shop goes back to the menu it was opened from
    }

    [Fact]
    public void AnAccountMadeAtTheFirstStartLogsInAgainAtTheNext()
    {
        online(() =>
        {
            GameRun.NewProfile("ann");
            start();
            Assert.NotNull(GameRun.Find<LoginDialogController>());
            // The first log-in with an unknown e-mail creates the account and closes the dialog.
            Assert.Contains("Message: Account created", login("ann@example.com", "secret1"));
            Assert.True(AccountManager.Instance.isUserLoggedIn());
            Assert.Null(GameRun.Find<LoginDialogController>());

            // The reset keeps the profile folder, so the second start finds the saved log-in and
            // shows no dialog.
            StandInPlayer.Reset();
            start();
            Assert.True(AccountManager.Instance.isUserLoggedIn());
            Assert.Null(GameRun.Find<LoginDialogController>());
        });
    }

    [Fact]
    public void WrongLogInInputIsToldAndSkipGoesOnWithoutAnAccount()
    {
        online(() =>
        {
            GameRun.NewProfile("first");
            start();
            // The first profile creates the account, so the second profile's bad password is
            // checked against an existing one.
            login("ann@example.com", "secret1");

            GameRun.NewProfile("second");
            start();
            Assert.Contains("Message: Wrong password or email", login("ann@example.com", "secret2"));
            // An e-mail without an at sign and a three-letter password each get their own message,
            // and none of the three attempts logs in.
            Assert.Contains("Message: Invalid email", login("annexample.com", "secret1"));
            Assert.Contains("Message: Too short password", login("ann@example.com", "sec"));
            Assert.False(AccountManager.Instance.isUserLoggedIn());

            // Skip closes the dialog and the setup without an account; the three seconds let both
            // go.
            GameRun.Type("tap LoginDialogController.skipLogin", "wait 3");
            Assert.Null(GameRun.Find<LoginDialogController>());
            Assert.Null(GameRun.Find<SetupController>());
            Assert.False(AccountManager.Instance.isUserLoggedIn());
        });
    }

    [Fact]
    public void ANicknameIsAskedAtTheFirstLogInAndATakenOneIsRefused()
    {
        online(() =>
        {
            GameRun.NewProfile("ann");
            start();
            login("ann@example.com", "secret1");
            Assert.NotNull(GameRun.Find<mNicknamePanelController>());
            GameRun.Type("tap UnityEngine.UI.InputField#0.set_text Ann", "tap mNicknamePanelController.setNickname");
            Assert.Equal("Ann", mPlayfabManager.Instance.getNickname());
            Assert.Null(GameRun.Find<mNicknamePanelController>()); // its "out" clip has taken it off the screen

            GameRun.NewProfile("bob");
            start();
            login("bob@example.com", "secret1");
            // The second player asks for the nickname the first already holds.
            GameRun.Type("tap UnityEngine.UI.InputField#0.set_text Ann", "tap mNicknamePanelController.setNickname");
            Assert.Contains("Message: Nickname is already in use by another player", screen());
            // The refused name is not kept, so the player still has no nickname.
            Assert.False(mPlayfabManager.Instance.hasNickname());

            // The nickname can still be set later from the settings, which then show the new one.
            GameRun.Type("tap TopBarController.settingsPressed", "type Bob", "tap NicknameSettingsController.updateName");
            Assert.Contains("Settings(Clone)/Nickname/Name: Bob", screen());
        });
    }

    [Fact]
    public void MainMenuBackTogglesTheExitPanelAndCoopUnlocksForFiftyCoins()
    {
        startOfflineMenu("menu");
        // The panel is reached through the Canvas because it starts inactive and GameObject.Find
        // returns only active objects.
        GameObject exitPanel = GameObject.Find("Canvas").transform.Find("ExitPanel").gameObject;
        GameRun.Type("key Escape");
        Assert.True(exitPanel.activeSelf);
        GameRun.Type("key Escape");
        Assert.False(exitPanel.activeSelf);

        // A tap on a locked button shows why it is locked.
        GameRun.Type("tap ButtonLocker.showLockMessage");
        Assert.Contains("Message: locked / Complete \"Prolog\" first", screen());

        GameRun.Type("tap MainMenuNavigator.GoPlayMulti", "tap mMultiplayerLockedPanelController.unlock");
        Assert.Contains("MultiplayerLockedPanel/Text: not enough coins", screen());

        // From 60 coins the unlock takes 50, leaving 10, and moves to scene 5.
        CurrencyManager.AddMoney(60);
        GameRun.Type("tap mMultiplayerLockedPanelController.unlock");
        Assert.Equal(10, CurrencyManager.GetCurrentMoney());
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheTopBarShowsTheCoinsHeldAndItsBackWaitsForTheSettingsToClose()
    {
        startOfflineMenu("topbar");
        CurrencyManager.AddMoney(1234);
        GameRun.Type("wait 1");
        // 1234 coins show with a thousands separator, as 1,234.
        Assert.Contains("TopBar(Clone)/Coins/Amount: 1,234", screen());

        // While the settings are open, back opens no exit panel; after hide the same tap opens it,
        // and GameObject.Find sees it because it is active.
        GameRun.Type("tap TopBarController.settingsPressed", "tap TopBarController.backPressed");
        Assert.Null(GameObject.Find("ExitPanel"));
        GameRun.Type("tap SettingsDialogController.hide", "tap TopBarController.backPressed");
        Assert.NotNull(GameObject.Find("ExitPanel"));

        // The coins button stays on scene 0 while mission 8 is not done; once it is recorded, the
        // button opens scene 2 with toGetCoins false.
        GameRun.Type("tap TopBarController.coinsPressed");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        LevelsProgressManager.trackLevelCompleted(8, 1, 60f);
        GameRun.Type("tap TopBarController.coinsPressed");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(ShopNavigator.toGetCoins);
    }

    [Fact]
    public void SettingsTogglesAndVolumesAreKeptAcrossARestart()
    {
        startOfflineMenu("settings");
        GameRun.Type("tap TopBarController.settingsPressed");
        // Each tap hands its value to the handler as the toggle or slider would.
        GameRun.Type("tap MusicToggleManager.changed false", "tap SoundToggleManager.changed false", "tap AdsToggleManager.changed true",
            "tap MusicVolumeSliderController.volumeChanged 0.2", "tap SfxVolumeSliderController.volumeChanged 0.3");

        // A reset and start on the same profile, so the values must come back from what was
        // stored.
        StandInPlayer.Reset();
        start();
        GameRun.Type("tap TopBarController.settingsPressed");
        Assert.False(GameRun.Find<MusicToggleManager>().GetComponent<Toggle>().isOn);
        Assert.False(GameRun.Find<SoundToggleManager>().GetComponent<Toggle>().isOn);
        Assert.True(GameRun.Find<AdsToggleManager>().GetComponent<Toggle>().isOn);
        Assert.Equal(0.2f, GameRun.Find<MusicVolumeSliderController>().GetComponent<Slider>().value);
        Assert.Equal(0.3f, GameRun.Find<SfxVolumeSliderController>().GetComponent<Slider>().value);
        // With music and sound off the listener volume is 0, though the sliders hold 0.2 and 0.3.
        Assert.Equal(0f, AudioListener.volume);
    }
}
