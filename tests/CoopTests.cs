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
        // copy B's phone: an account and a nickname kept, ads set, as after its first start
        data = GameRun.NewProfile("b");
        bId = login("bob@coop.test", "Bob");
        Singleton<mAdsManager>.Instance.setAdsOn(false);
        PlayerPrefs.Save();
        Environment.SetEnvironmentVariable("STANDIN_PROFILE", "a");
        StandInPlayer.Reset();
        b = new Copy(data, "b", server.Port, StandInServer.Rooms.Port);
    }

    readonly string bId;

    /// <summary>Logs in (an account is made for a new e-mail) and sets the nickname, as the log-in dialog and nickname panel do.</summary>
    static string login(string email, string nickname)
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

    static string screen() { return StandInConsole.Screen(); }

    static T find<T>(string path) where T : Component
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }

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
        both(2);
        Assert.True(ConnectionController.getInstance().isInRoom());
        Assert.Contains("LevelDetail/coPlayerName: Bob", screen());
        Assert.Contains("LevelDetail/coPlayerName: Ann", b.Run("screen"));
        b.Run("tap mCoopLevelDetailController.goBack");
        both(1);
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
        both(5);
        string invitations = b.Run("tap Button#0.Press", "screen");
        Assert.Contains("Invitation(Clone)/coplayerName: Ann", invitations);
        Assert.Contains("Invitation(Clone)/missionName: The Co-op Arena", invitations);
        b.Send("tap mInvitationCardController.accept");
        both(2);
        Assert.Contains("LevelDetail/coPlayerName: Bob", screen());
        Assert.Contains("LevelDetail/coPlayerName: Ann", b.Run("screen"));

        // ready on both, countdown, both start the mission
        GameRun.Type("tap mCoopLevelDetailController.setReadyPressed");
        b.Send("tap mCoopLevelDetailController.setReadyPressed");
        both(1);
        Assert.True(detail.GetComponent<Animator>().GetBool("coready"));
        b.Send("wait 5");
        StandInPlayer.RunFor(5.5f);
        string bOutput = b.Read();
        Assert.Equal(14, MainSceneManager.getCurrentBuildIndex());
        Assert.Contains("Scene 14 (CoopArena) loaded", bOutput);
    }

    /// <summary>A random match on the arena, both ready, through the countdown and the preview to the unit selection.</summary>
    void startArenaTogether()
    {
        bothOnArenaDetail();
        GameRun.Type("tap mCoopLevelDetailController.playWithRandomPlayer");
        b.Send("tap mCoopLevelDetailController.playWithRandomPlayer");
        both(2);
        GameRun.Type("tap mCoopLevelDetailController.setReadyPressed");
        b.Send("tap mCoopLevelDetailController.setReadyPressed");
        both(7);
        both(12);
        Assert.True(mCoopGameController.getInstance().isPreviewShown());
    }

    /// <summary>Both pick the rifleman and clone it; both units come out of the machine.</summary>
    void bothClone()
    {
        GameRun.Type("tap mUnitCardManager#0.setSelected", "tap mUnitSelectionManager.selectionConfirmed");
        System.Console.WriteLine("B: " + b.Run("tap mUnitCardManager#0.setSelected", "tap mUnitSelectionManager.selectionConfirmed"));
        both(3);
        System.Console.WriteLine("A: " + screen() + " ts " + Time.timeScale);
    }

    static mPlayerCharacter unit(bool local)
    {
        foreach (mPlayerCharacter c in UnityEngine.Object.FindObjectsOfType<mPlayerCharacter>())
            if (c.hasAuthority() == local) return c;
        return null;
    }

    static int count<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

    [Fact]
    public void PlayTogether()
    {
        startArenaTogether();
        bothClone();
        System.Console.WriteLine("units " + count<mPlayerCharacter>() + " local " + unit(true)?.transform.position + " remote " + unit(false)?.transform.position);
        GameRun.Type("tap UnitUIManager.goRight True");
        b.Run("tap UnitUIManager.goLeft True", "tap UnitUIManager.shoot True");
        both(0.5f);
        System.Console.WriteLine("local " + unit(true)?.transform.position + " remote " + unit(false)?.transform.position + " remote shooting " + unit(false).GetComponent<Animator>().GetBool("shooting"));
        GameRun.Type("tap UnitUIManager.goRight False", "tap UnitUIManager.goLeft True");
        both(6);
        System.Console.WriteLine("local " + unit(true)?.transform.position + " remote " + unit(false)?.transform.position);
        System.Console.WriteLine(screen());
        System.Console.WriteLine(b.Run("screen"));
        both(3);
        System.Console.WriteLine("round: clones " + count<CloneController>() + " units " + count<mPlayerCharacter>());
        bothClone();
        both(3);
        System.Console.WriteLine("round: clones " + count<CloneController>() + " units " + count<mPlayerCharacter>());
        foreach (CloneController c in UnityEngine.Object.FindObjectsOfType<CloneController>()) System.Console.WriteLine("clone at " + c.transform.position);
        System.Console.WriteLine(screen());
    }

    /// <summary>The example as a child process on its own profile: typed commands in, what it prints out.</summary>
    sealed class Copy : IDisposable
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
