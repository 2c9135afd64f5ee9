/*
 * Xunit tests that start the game through GameRun, feed it tap, wait and press commands, and check
 * what comes out: clip names in the static AudioSource.playedClips list, lines written to the
 * console, and screen text from StandInConsole. Each test object captures Console.Out into its own
 * StringWriter and clears the played clips, so both records begin empty. Dispose restores the
 * console and calls StandInPlayer.Reset. The music test compares two counts: clips started, and
 * "Audio:" lines logged. They differ while the music is muted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 28 to 31: music and sounds, ads, analytics and the lost connection, from the start.</summary>
public class AroundTests : IDisposable
{
    /// <summary>
    /// The console writer in place before the capture, kept so Dispose can put it back.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Xunit builds a new instance for each test, so this runs before every test. playedClips is
    /// static, so it must be cleared here, or clips from earlier tests would change the counts.
    /// </summary>
    public AroundTests()
    {
        Console.SetOut(log);
        AudioSource.playedClips.Clear();
    }

    /// <summary>
    /// Restoring the console comes first so later output is not lost in this test's writer. The
    /// reset lets the next GameRun.Start begin with a fresh player.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        StandInPlayer.Reset();
    }

    /// <summary>
    /// Counts every start of the clip since the constructor, including starts on a muted source.
    /// </summary>
    static int count(string clip) { return AudioSource.playedClips.Count(c => c == clip); }
    /// <summary>
    /// Counts whole log lines equal to "Audio: " plus the clip. TrimEnd removes a trailing '\r'
    /// that Split('\n') leaves on Windows line endings.
    /// </summary>
    int heard(string clip) { return log.ToString().Split('\n').Count(l => l.TrimEnd() == "Audio: " + clip); }

    /// <summary>
    /// The card index is the level minus Level.TUTORIAL, so the level passed must be at least
    /// Level.TUTORIAL to give a card that exists.
    /// </summary>
    static void toMission(int level)
    {
        LevelsProgressManager.trackLevelCompleted(Level.TUTORIAL, 1, 60f); // a star opens the mission cards
        GameRun.Type("tap MainMenuNavigator.GoToMissions", "tap LevelCardController#" + (level - Level.TUTORIAL) + ".clicked", "tap MissionsSelectNavigator.GoToMissionFinal");
    }

    [Fact]
    public void MusicFollowsTheSceneAndTheSoundtrackAndSoundsTheSettings()
    {
        GameRun.NewProfile();
        GameRun.Start(0);
        GameRun.Type("wait 10");
        // The music manager's own source is read here so that its volume and mute flag can be
        // checked after later settings changes.
        AudioSource music = Singleton<mMusicManager>.Instance.GetComponent<AudioSource>();
        Assert.Equal(1, count("unbeatableGuildLong")); // menu music, raised to the default volume
        Assert.Equal(0.25f, music.volume, 2);
        toMission(7);
        GameRun.Type("wait 4");
        Assert.Equal(2, count("unbeatableGuildLong")); // battle music, after the menu music faded out
        GameRun.Type("tap UiManager.pausePressed", "tap UiManager.exitPressed", "wait 4");
        Assert.Equal(3, count("unbeatableGuildLong"));
        MusicCardController.setMusicUnlocked(SOUNDTRACK_TYPE.METAL); // bought
        GameRun.Type("tap MissionsSelectNavigator.GoToShop", "tap MusicCardController#0.clicked");
        Assert.Equal(1, count("metal"));
        Assert.Equal(3, heard("unbeatableGuildLong"));

        // The slider value 0.2 is expected to end as a source volume of 0.1, against 0.25 at the
        // default setting.
        GameRun.Type("tap TopBarController.settingsPressed", "tap MusicVolumeSliderController.volumeChanged 0.2");
        Assert.Equal(0.1f, music.volume, 2);
        GameRun.Type("tap MusicToggleManager.changed false");
        Assert.True(music.mute);
        // While muted, the clip is still started (count 4) but not logged (heard stays 3). This is
        // the gap between count and heard.
        GameRun.Type("tap MusicCardController#0.clicked");
        Assert.Equal(4, count("unbeatableGuildLong"));
        Assert.Equal(3, heard("unbeatableGuildLong")); // a muted source is not heard
        GameRun.Type("tap SoundToggleManager.changed false");
        // Snapshot of the list length. With sounds off, a button click must add nothing to it.
        int played = AudioSource.playedClips.Count;
        Singleton<mSfxManager>.Instance.playButtonClick();
        Assert.Equal(played, AudioSource.playedClips.Count);
        GameRun.Type("tap SoundToggleManager.changed true");
        Singleton<mSfxManager>.Instance.playButtonClick();
        Assert.Equal("click", AudioSource.playedClips.Last());

        // Music was turned off earlier and sounds are off now. Both must survive the reset, and
        // only the log written after "before" is searched.
        GameRun.Type("tap SoundToggleManager.changed false");
        StandInPlayer.Reset();
        int before = log.ToString().Length;
        GameRun.Start(0);
        GameRun.Type("wait 5", "tap MainMenuNavigator.GoToShop");
        Assert.DoesNotContain("Audio:", log.ToString().Substring(before)); // nothing heard from the start with both off
    }

    /// <summary>
    /// Counts whole log lines announcing a shown ad. The log is not cleared by StandInPlayer.Reset,
    /// so the count runs across restarts within one test.
    /// </summary>
    static int interstitials(StringWriter log) { return log.ToString().Split('\n').Count(l => l.TrimEnd() == "Unity Ads: ad shown"); }

    [Fact]
    public void AnInterstitialComesOnMissionSelectOnceInTenMinutesWithAdsOnAndThePreferenceIsKept()
    {
        GameRun.NewProfile();
        GameRun.Start(0);
        GameRun.Type("wait 5", "tap AdsEnablingDialogController.enableAds True", "wait 2");
        GameRun.Type("tap MainMenuNavigator.GoToMissions", "tap TopBarController.backPressed");
        Assert.Equal(0, interstitials(log)); // the first one waits the full interval
        // After 600 seconds the interval has passed, so the next visit shows the one ad. The
        // immediate second visit must show none.
        GameRun.Type("wait 600", "tap MainMenuNavigator.GoToMissions", "tap TopBarController.backPressed");
        Assert.Equal(1, interstitials(log));
        GameRun.Type("tap MainMenuNavigator.GoToMissions", "tap TopBarController.backPressed");
        Assert.Equal(1, interstitials(log));

        // With ads turned off and the game restarted, the ads dialog must not come back. Another
        // 600 seconds must not add a second ad, so the total stays 1.
        GameRun.Type("tap TopBarController.settingsPressed", "tap AdsToggleManager.changed false");
        StandInPlayer.Reset();
        GameRun.Start(0);
        GameRun.Type("wait 5");
        Assert.DoesNotContain("AdsDialog", StandInConsole.Screen());
        GameRun.Type("wait 600", "tap MainMenuNavigator.GoToMissions");
        Assert.Equal(1, interstitials(log));
    }

    [Fact]
    public void TheGamesEventsAreReportedToAnalytics()
    {
        GameRun.NewProfile();
        GameRun.Start(0);
        toMission(7);
        GameRun.Type("wait 5", "tap CardTipsController.nextCard", "wait 16", "tap UiManager.pausePressed", "tap UiManager.exitPressed", "wait 3", "tap MissionsSelectNavigator.GoToShop");
        // Adds coins for the purchase below, so it does not depend on what the mission paid.
        CurrencyManager.AddMoney(620);
        GameRun.Type("tap ShopCloneCardController#2.clicked", "tap UnitDetailDialogController.buyClicked", "tap ShopItemPurchaseConfirmationController.yes");
        GameRun.Type("tap TopBarController.backPressed", "tap TopBarController.backPressed", "tap MainMenuNavigator.showQuests",
            "tap QuestsPanelController.newQuestVideo", "tap QuestsPanelController.newQuestVideo");
        string events = log.ToString();
        Assert.Contains("GameAnalytics: progression Start:singleLevel:Machine score 0", events);
        // The price is read from UnitsSettings, so the expected sink line follows the configured
        // price of unit 2.
        Assert.Contains("GameAnalytics: resource Sink " + UnitsSettings.getUnit(2).unit.ShopPrice + " coins unit:2", events); // the coins spent
        Assert.Contains("GameAnalytics: design quest:Attack:skipped", events);
    }

    [Fact]
    public void ALostConnectionShowsTheDialogUntilAReconnectSucceeds()
    {
        // Port 0 lets the server take a free port. Its real port is then passed to the game
        // through StandInServer.Settings.
        using (StandInServer.Server server = StandInServer.Server.Start(0))
        {
            StandInServer.Settings.Port = server.Port;
            // The rooms service reports the port it took. Restarting it later on that same port
            // lets a reconnect reach the address the game already holds.
            int rooms = StandInServer.Rooms.Start(0);
            GameRun.NewProfile();
            GameRun.Start(0);
            GameRun.Type("wait 5");
            Assert.True(ConnectionController.getInstance().isConnected());

            StandInServer.Rooms.Stop();
            GameRun.Type("wait 1");
            Assert.Contains("ConnectionLostDialog(Clone)/Label: Server timeout", StandInConsole.Screen());
            GameRun.Type("tap ConnectionLostDialog.reconnect");
            // A reconnect while the rooms service is down fails, so the dialog stays.
            Assert.Contains("ConnectionLostDialog(Clone)/Label: Server timeout", StandInConsole.Screen());

            StandInServer.Rooms.Start(rooms);
            GameRun.Type("tap ConnectionLostDialog.reconnect");
            Assert.True(ConnectionController.getInstance().isConnected());
            Assert.DoesNotContain("ConnectionLostDialog", StandInConsole.Screen());
            // Stopped before the server is disposed, so the rooms service does not outlive the
            // test.
            StandInServer.Rooms.Stop();
        }
    }

    [Fact]
    public void TheMenusAndTheTopBarsButtonsClick()
    {
        GameRun.NewProfile();
        GameRun.Start(0);
        GameRun.Type("wait 5", "tap MainMenuNavigator.GoToShop");
        Assert.Equal(1, count("click"));
        GameRun.Type("tap TopBarController.coinsPressed");
        Assert.Equal(2, count("click"));
    }
}
