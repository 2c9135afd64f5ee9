using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The co-op jobs with two copies of the game against the stand-in server started here: copy A runs in this
/// process (the engine stand-in is one world per process), copy B is the example run as a child process on its
/// own profile, fed typed commands.
/// </summary>
public class CoopTests : IDisposable
{
    readonly StandInServer.Server server;
    readonly string data;
    readonly Copy b;

    public CoopTests()
    {
        server = StandInServer.Server.Start(0);
        StandInServer.Settings.Port = server.Port;
        StandInServer.Rooms.Start(0);
        // copy B's phone: an account and a nickname kept, ads set and co-op open, as after its first starts
        data = GameRun.NewProfile("b");
        bId = login("bob@coop.test", "Bob");
        Singleton<mAdsManager>.Instance.setAdsOn(false);
        Singleton<mUserProgressManager>.Instance.setMultiplayerUnlocked(true);
        PlayerPrefs.Save();
        Environment.SetEnvironmentVariable("STANDIN_PROFILE", "a");
        StandInPlayer.Reset();
        b = new Copy(data, "b", server.Port, StandInServer.Rooms.Port);
    }

    readonly string bId;

    /// <summary>Logs in (an account is made for a new e-mail) and sets the nickname, as the log-in dialog and nickname panel do.</summary>
    internal static string login(string email, string nickname)
    {
        AccountManager.LoginResult result = AccountManager.LoginResult.WAITING;
        AccountManager.Instance.loginWithEmail(email, "secret1", r => result = r);
        for (int i = 0; i < 600 && result == AccountManager.LoginResult.WAITING; i++) StandInPlayer.Frame();
        Assert.Equal(AccountManager.LoginResult.SUCCESS, result);
        bool named = false;
        Singleton<mPlayfabManager>.Instance.setNickame(nickname, r => named = true);
        for (int i = 0; i < 600 && !named; i++) StandInPlayer.Frame();
        return Singleton<mPlayfabManager>.Instance.getPlayfabId();
    }

    public void Dispose()
    {
        b.Dispose();
        ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking();
        StandInServer.Rooms.Stop();
        server.Stop();
        StandInPlayer.Reset();
    }

    /// <summary>Both copies run for the same game time, side by side.</summary>
    void both(float seconds)
    {
        b.Send("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        StandInPlayer.RunFor(seconds);
        b.Read();
    }

    /// <summary>Both copies run until this copy sees what is awaited (at most a minute of game time).</summary>
    void bothUntil(Func<bool> done)
    {
        for (int i = 0; i < 120 && !done(); i++) both(0.5f);
        Assert.True(done());
    }

    /// <summary>Both copies run until copy B shows the text.</summary>
    string bothUntilBShows(string text)
    {
        string shown = b.Run("screen");
        for (int i = 0; i < 120 && !shown.Contains(text); i++) { both(0.5f); shown = b.Run("screen"); }
        Assert.Contains(text, shown);
        return shown;
    }

    /// <summary>A round is in place on both copies: the scene-waiting panel is gone once both have loaded it.</summary>
    static bool roundReady() { return GameObject.Find("UI/SceneWaiting") == null && GameObject.Find("UI/BuyPanel/UnitSelection") != null && count<mPlayerCharacter>() == 0; }

    /// <summary>Copy B taps once the control is there on its side (its copy may be a little behind).</summary>
    void bTap(string command)
    {
        string output = b.Run(command);
        for (int i = 0; i < 20 && missed(output); i++) { both(0.5f); output = b.Run(command); }
        Assert.False(missed(output), output);
    }

    internal static bool missed(string output) { return output.Contains("No button calls") || output.Contains("No control button"); }

    static string screen() { return StandInConsole.Screen(); }

    [Fact]
    public void LobbyShowsCardsWithStarsAndLocksAndProgress()
    {
        mCoopLevelsProgressManager.setLevelStarsAchieved(14, 2);
        GameRun.Start(5);

        mCoopLevelCardController[] cards = UnityEngine.Object.FindObjectsOfType<mCoopLevelCardController>();
        Assert.Equal(3, cards.Length);
        string shown = screen();
        Assert.Contains("22%", shown);
        Assert.Contains("The Co-op Arena", shown);
        Assert.Contains("The Giant", shown);
        // two stars open the second level (2 needed), not the third (4)
        Assert.False(cards[1].transform.Find("Lock").GetComponent<Image>().enabled);
        Assert.True(cards[2].transform.Find("Lock").GetComponent<Image>().enabled);
        Assert.False(cards[0].transform.Find("Stars/star3").gameObject.activeSelf);
        Assert.True(cards[0].transform.Find("Stars/star2").gameObject.activeSelf);

        GameRun.Type("tap mCoopLevelCardController#2.clicked");
        Assert.Contains("LockedDialog/starsLeft: 2", screen());
        GameRun.Type("tap MissionLockedDialogController.hide");
        Assert.DoesNotContain("LockedDialog", screen());
        GameRun.Type("tap mCoopLevelCardController#0.clicked");
        shown = screen();
        Assert.Contains("COOPERATION MODE / Co-op 1", shown);
        Assert.Contains("LevelDetail/uncollectedCoins: 100", shown);
    }

    /// <summary>Both copies in the lobby on the arena's detail (B from the start, as the player goes there).</summary>
    void bothOnArenaDetail()
    {
        GameRun.Start(5);
        GameRun.Type("tap mCoopLevelCardController#0.clicked");
        b.Run("wait 3", "tap MainMenuNavigator.GoPlayMulti", "tap mCoopLevelCardController#0.clicked");
    }

    [Fact]
    public void CopiesMeetByRandomMatchOrInvitationAndStartTogether()
    {
        login("ann@coop.test", "Ann");
        bothOnArenaDetail();
        mCoopLevelDetailController detail = GameRun.Find<mCoopLevelDetailController>();

        // random match: both search, both meet; the other leaving shows on this side
        GameRun.Type("tap mCoopLevelDetailController.playWithRandomPlayer");
        b.Send("tap mCoopLevelDetailController.playWithRandomPlayer");
        bothUntil(() => screen().Contains("LevelDetail/coPlayerName: Bob"));
        bothUntilBShows("LevelDetail/coPlayerName: Ann");
        Assert.True(ConnectionController.getInstance().isInRoom());
        b.Run("tap mCoopLevelDetailController.goBack");
        bothUntil(() => ConnectionController.getInstance().getCoplayer() == null);
        Assert.Contains("LevelDetail/coPlayerName: PLAYER", screen());
        Assert.Null(ConnectionController.getInstance().getCoplayer());

        // invitation: Ann adds Bob as a friend and invites him; Bob sees it and accepts
        bool added = false;
        Singleton<mPlayfabManager>.Instance.addFriend(bId, ok => added = ok);
        StandInPlayer.RunFor(1f);
        Assert.True(added);
        GameRun.Type("tap mCoopLevelDetailController.playWithInvitedPlayer");
        Assert.Contains("FriendCard(Clone)/Name: Bob", screen());
        GameRun.Type("tap FriendCardController.selected");
        both(6);
        string invitations = b.Run("tap mInvitationsPanelController.show", "screen");
        Assert.Contains("Invitation(Clone)/coplayerName: Ann", invitations);
        Assert.Contains("Invitation(Clone)/missionName: The Co-op Arena", invitations);
        b.Send("tap mInvitationCardController.accept");
        bothUntil(() => screen().Contains("LevelDetail/coPlayerName: Bob"));
        bothUntilBShows("LevelDetail/coPlayerName: Ann");

        // ready on both, countdown, both start the mission
        GameRun.Type("tap mCoopLevelDetailController.setReadyPressed");
        b.Send("tap mCoopLevelDetailController.setReadyPressed");
        bothUntil(() => detail.GetComponent<Animator>().GetBool("coready"));
        StandInPlayer.RunFor(6f); // this copy loads the mission first: B's lobby holds its messages for B's mission
        Assert.Equal(14, MainSceneManager.getCurrentBuildIndex());
        Assert.DoesNotContain("Exception", b.Run("wait 6"));
        bothUntilBShows("Objective/objectiveText: Kill all the enemy clones!");
    }

    /// <summary>A random match on the arena, both ready, through the countdown and the preview to the unit selection.</summary>
    void startArenaTogether(Action duringPreview = null)
    {
        bothOnArenaDetail();
        GameRun.Type("tap mCoopLevelDetailController.playWithRandomPlayer");
        b.Send("tap mCoopLevelDetailController.playWithRandomPlayer");
        bothUntil(() => ConnectionController.getInstance().getCoplayer() != null);
        GameRun.Type("tap mCoopLevelDetailController.setReadyPressed");
        b.Send("tap mCoopLevelDetailController.setReadyPressed");
        if (duringPreview != null) { bothUntil(() => mGameController.instance != null); duringPreview(); }
        bothUntil(() => mGameController.instance != null && mCoopGameController.getInstance().isPreviewShown() && roundReady());
    }

    /// <summary>Both pick the rifleman and clone it; both units come out of the machine.</summary>
    void bothClone()
    {
        GameRun.Type("tap mUnitCardManager#0.setSelected", "tap mUnitSelectionManager.selectionConfirmed");
        bTap("tap mUnitCardManager#0.setSelected");
        bTap("tap mUnitSelectionManager.selectionConfirmed");
        bothUntil(() => count<mPlayerCharacter>() == 2);
    }

    static mPlayerCharacter unit(bool local)
    {
        foreach (mPlayerCharacter c in UnityEngine.Object.FindObjectsOfType<mPlayerCharacter>())
            if (c.hasAuthority() == local) return c;
        return null;
    }

    static int count<T>(Predicate<T> which = null) where T : UnityEngine.Object { return Array.FindAll(UnityEngine.Object.FindObjectsOfType<T>(), which ?? (o => true)).Length; }

    /// <summary>Both units run left off the ground into the pit; after the death animation the round ends for both.</summary>
    void bothRunIntoThePit(bool lastRound = false)
    {
        int clones = mCloningManager.instance.getCloneCount();
        GameRun.Type("press Left");
        bTap("press Left");
        if (!lastRound) bothUntil(() => mCloningManager.instance.getCloneCount() == clones + 2 && roundReady());
    }

    [Fact]
    public void PlayTogetherRoundsCloneDefeatRestartAndTheOtherLeaving()
    {
        startArenaTogether();
        bothClone();
        Assert.Equal(2, count<mPlayerCharacter>());

        // both move and shoot, each seen on the other copy
        GameRun.Type("press Right");
        bTap("press Left");
        bTap("press Shoot");
        Assert.True(unit(true).transform.position.x > 3f);
        bothUntil(() => unit(false).transform.position.x < -3f && unit(false).GetComponent<Animator>().GetBool("shooting"));
        GameRun.Type("release Right");
        bTap("release Shoot");

        // both die; the next round brings both back as clones
        bothRunIntoThePit();
        Assert.Equal(2, mCloningManager.instance.getCloneCount());
        Assert.Contains("CloneCount: 4/4", screen());
        bothClone();
        bothUntil(() => count<CloneController>() == 2);
        bothUntil(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<CloneController>(), c => c.transform.position.x < -3f));

        // the last round lost: the failed panel on both
        bothRunIntoThePit();
        bothClone();
        bothRunIntoThePit(true);
        bothUntil(() => screen().Contains("Failed/Reason: You have used all of the clones!"));
        bothUntilBShows("Failed/Reason: You have used all of the clones!");

        // restart: the other copy is told, restarts too; both in a fresh game
        GameRun.Type("tap mUiManager.restartPressed");
        bothUntilBShows("Restarting/Message: The other player restarted");
        b.Run("tap mUiManager.restartPressed");
        bothUntil(() => mGameController.instance != null && mCoopGameController.getInstance().isPreviewShown() && roundReady());
        Assert.Equal(0, mCloningManager.instance.getCloneCount());
        Assert.Contains("CloneCount: 2/2", screen());

        // the other player exits through the options (back to his lobby): the disconnected dialog here; its exit
        // goes back to the lobby
        string shown = screen();
        Assert.Matches("TopPanel/Latency: [0-9]+", shown);
        bTap("tap mUiManager.pausePressed");
        Assert.Contains("Options/levelNameText: The Co-op Arena", b.Run("screen"));
        bTap("tap mUiManager.exitPressed");
        bothUntilBShows("Lobby/Progress");
        for (int i = 0; i < 100 && !screen().Contains("Disconnected/Message"); i++) { StandInPlayer.RunFor(0.1f); System.Threading.Thread.Sleep(20); }
        Assert.Contains("Disconnected/Message: The other player disconnected", screen());
        GameRun.Type("tap mDisconnectedDialogManager.exit");
        Assert.Equal(5, MainSceneManager.getCurrentBuildIndex());
    }

    /// <summary>Ann picks a bought co-op unit by its card (Bob the rifleman) and turns left with the trigger ready; both units appear on both copies.</summary>
    void annPlays(int card)
    {
        GameRun.Type("tap mUnitCardManager#" + card + ".setSelected", "tap mUnitSelectionManager.selectionConfirmed");
        bTap("tap mUnitCardManager#0.setSelected");
        bTap("tap mUnitSelectionManager.selectionConfirmed");
        bothUntil(() => count<mPlayerCharacter>() == 2);
        GameRun.Type("press Left");
    }

    static bool cloneOf(string unit) { return Array.Exists(UnityEngine.Object.FindObjectsOfType<CloneController>(), c => c.name.StartsWith(unit + "Clone")); }

    [Fact]
    public void PlacedCoopUnitsArePickedPlayedAndReplayedAsClones()
    {
        // Ann has bought all the units (their cards after the rifleman's by price) and has the round's coins
        for (int id = 1; id <= 8; id++) Singleton<mUserProgressManager>.Instance.unlockUnit(id);
        Action coins = () => MoneyManager.instance.setMoney(1000);
        startArenaTogether(coins);

        // the bazooka stops while its rocket flies, which bursts into its explosion
        annPlays(2);
        mPlayerCharacter bazooka = unit(true);
        Assert.IsType<mBazookaUnitMovement>(bazooka.GetComponent<mUnitMovement>());
        float x = bazooka.transform.position.x, t = Time.time;
        GameRun.Type("press Shoot");
        both(0.5f);
        Assert.True(Math.Abs(bazooka.transform.position.x - x) < 4 * (Time.time - t) - 1.5f);
        bothUntil(() => count<mExplosionFriendlyBulletController>() > 0);
        bothRunIntoThePit();

        // the sniper's aimed shot, beside the bazooka's clone
        annPlays(5);
        GameRun.Type("press Shoot");
        bothUntil(() => count<mSniperBulletController>() > 0 && cloneOf("Bazooka"));
        bothRunIntoThePit();

        // the medic throws a kit (by its message, as on the co-player's copy); the sniper's clone has its own shooting
        annPlays(1);
        GameRun.Type("press Shoot", "press Special");
        bothUntil(() => count<mMedkitController>() == 1 && cloneOf("Sniper"));
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<mSniperCloneShootingController>(), c => c.name.StartsWith("Sniper"));
        bothRunIntoThePit(true);
        bothUntil(() => screen().Contains("Failed/Reason"));

        // a fresh game: the juggernaut's gun sweeps, and its clone's follows in the next round
        restartWithCoins(coins);
        annPlays(4);
        Transform gun = unit(true).transform.Find("Gun");
        float angle = gun.localEulerAngles.z;
        both(0.5f);
        Assert.NotEqual(angle, gun.localEulerAngles.z);
        bothRunIntoThePit();
        // the android's laser beams while the trigger is held
        annPlays(6);
        GameRun.Type("press Shoot");
        Assert.True(unit(true).transform.Find("Laser/Beam").gameObject.activeSelf);
        bothUntil(() => cloneOf("Juggernaut") && GameObject.Find("JuggernautClone(Clone)/Gun").transform.localEulerAngles.z != 0);
        bothRunIntoThePit();
        // the helicopter flies (only in the air does it move) over the pit and leaves its wreck in it; its salvo (the low shot may hit the ground at once)
        annPlays(7);
        float y = unit(true).transform.position.y;
        GameRun.Type("press Shoot");
        Assert.True(count<mAimedFriendlyBulletController>(b => b.transform.parent != null && b.transform.parent.name.StartsWith("Salvo")) > 1);
        GameRun.Type("press Jump");
        both(0.5f);
        Assert.True(unit(true).transform.position.y > y + 1);
        bothUntil(() => unit(true).transform.position.x < -15.5f);
        GameRun.Type("release Left", "release Jump");
        bTap("press Left");
        bothUntil(() => count<CrashedHelicopterController>() > 0);
        bothUntil(() => screen().Contains("Failed/Reason"));

        // a third game: the jetpack flies up, the giant stands while it punches, beside the jetpack's clone
        restartWithCoins(coins);
        annPlays(3);
        y = unit(true).transform.position.y;
        GameRun.Type("press Jump");
        both(0.5f);
        Assert.True(unit(true).transform.position.y > y + 1);
        GameRun.Type("release Jump");
        bothRunIntoThePit();
        annPlays(8);
        x = unit(true).transform.position.x; t = Time.time;
        GameRun.Type("press Shoot");
        both(0.5f);
        Assert.True(Math.Abs(unit(true).transform.position.x - x) < 3 * (Time.time - t) - 1.2f);
        Assert.True(cloneOf("Jetpack"));
    }

    /// <summary>After a lost game Ann restarts, Bob follows; Ann has the round's coins again before the cards are laid out.</summary>
    void restartWithCoins(Action coins)
    {
        mGameController old = mGameController.instance;
        GameRun.Type("tap mUiManager.restartPressed");
        bothUntilBShows("Restarting/Message");
        b.Run("tap mUiManager.restartPressed");
        bothUntil(() => mGameController.instance != null && !ReferenceEquals(old, mGameController.instance));
        coins();
        bothUntil(() => mCoopGameController.getInstance().isPreviewShown() && roundReady());
    }

    [Fact]
    public void CompletedTogetherSavesStarsAndCoinsAndShowsTheCoplayersRecord()
    {
        int coins = CurrencyManager.GetCurrentMoney();
        startArenaTogether();
        GameObject balcony = GameObject.Find("Balcony");
        bothClone();

        // Ann walks towards the enemies and shoots both down: the mission is won on both copies
        GameRun.Type("press Right", "release Right", "press Shoot");
        bothUntil(() => screen().Contains("Completed/messageText: New highscore!"));
        string shown = screen();
        Assert.Contains("Completed/clonesUsedText: 2", shown);
        Assert.Contains("Completed/coinsText: 200", shown);
        bothUntilBShows("Completed/coinsText: 200");
        Assert.Equal(3, mCoopLevelsProgressManager.getStarsAchieved(14));
        Assert.Equal(2, mCoopLevelsProgressManager.getClonesRecord(14));
        Assert.Equal(coins + 200, CurrencyManager.GetCurrentMoney());
        Assert.False(balcony.activeSelf); // out a few seconds into the round

        // back in the lobby: the card with its stars and the progress; meeting again shows the co-player's record
        GameRun.Type("tap mUiManager.exitPressed");
        bTap("tap mUiManager.exitPressed");
        bothUntil(() => MainSceneManager.getCurrentBuildIndex() == 5);
        bothUntilBShows("Lobby/Progress: 33%");
        Assert.Contains("Lobby/Progress: 33%", screen());
        Assert.True(UnityEngine.Object.FindObjectsOfType<mCoopLevelCardController>()[0].transform.Find("Stars/star3").gameObject.activeSelf);
        GameRun.Type("tap mCoopLevelCardController#0.clicked", "tap mCoopLevelDetailController.playWithRandomPlayer");
        bTap("tap mCoopLevelCardController#0.clicked");
        bTap("tap mCoopLevelDetailController.playWithRandomPlayer");
        bothUntil(() => screen().Contains("LevelDetail/coClonesRecord: 2"));
        Assert.True(GameObject.Find("Lobby/LevelDetail/CoRecord/star3") != null);
        bothUntilBShows("LevelDetail/coClonesRecord: 2");
    }

    /// <summary>The example as a child process on its own profile: typed commands in, what it prints out.</summary>
    internal sealed class Copy : IDisposable
    {
        readonly Process process;
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        readonly StringBuilder all = new StringBuilder();
        int marker;

        public Copy(string data, string profile, int serverPort, int roomsPort)
        {
            string dir = AppContext.BaseDirectory;
            string config = new DirectoryInfo(dir).Parent.Name;
            string example = Path.GetFullPath(Path.Combine(dir, "..", "..", "..", "..", "example", "bin", config, "net10.0", "Example.dll"));
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + example + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(example)
            };
            start.Environment["STANDIN_DATA"] = data;
            start.Environment["STANDIN_PROFILE"] = profile;
            start.Environment["STANDIN_SERVER_PORT"] = serverPort.ToString();
            start.Environment["STANDIN_ROOMS_PORT"] = roomsPort.ToString();
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); else lines.CompleteAdding(); };
            process.BeginOutputReadLine();
        }

        public void Send(params string[] commands)
        {
            foreach (string c in commands) process.StandardInput.WriteLine(c);
            process.StandardInput.Flush();
        }

        /// <summary>Waits until the commands sent so far have run; returns what they printed.</summary>
        public string Read()
        {
            string mark = "wait 0 #" + (++marker);
            Send(mark);
            StringBuilder output = new StringBuilder();
            DateTime end = DateTime.UtcNow.AddSeconds(40);
            while (true)
            {
                string line;
                if (!lines.TryTake(out line, end - DateTime.UtcNow < TimeSpan.Zero ? TimeSpan.Zero : end - DateTime.UtcNow))
                    throw new TimeoutException("copy B: no answer; it printed:\n" + all);
                all.AppendLine(line);
                if (line == "> " + mark) return output.ToString();
                output.AppendLine(line);
            }
        }

        /// <summary>Runs the commands on copy B and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            Send(commands);
            return Read();
        }

        public void Quit()
        {
            Send("quit");
            process.WaitForExit(10000);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill(true);
            process.Dispose();
        }
    }
}
