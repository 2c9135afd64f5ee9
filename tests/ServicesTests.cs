using System.IO;
using StandInServer;
using UnityEngine;
using Xunit;

/// <summary>The online backend through the game's account and cloud-save managers, against the stand-in server.</summary>
public class ServicesTests
{
    private static AccountManager.LoginResult login(string email, string password)
    {
        AccountManager.LoginResult result = AccountManager.LoginResult.WAITING;
        AccountManager.Instance.loginWithEmail(email, password, r => result = r);
        for (int i = 0; i < 600 && result == AccountManager.LoginResult.WAITING; i++) StandInPlayer.Frame();
        return result;
    }

    [Fact]
    public void ProgressSavedToAnAccountComesBackOnANewInstall()
    {
        using (Server server = Server.Start(0))
        {
            // The game's settings take whatever port the started server reports, so the managers
            // below talk to this server instance.
            Settings.Port = server.Port;
            GameRun.NewProfile("phone");
            Assert.Equal(AccountManager.LoginResult.SUCCESS, login("ann@example.com", "secret1"));
            CurrencyManager.AddMoney(340);
            StandInPlayer.RunFor(181f);
            Singleton<mGameSavingManager>.Instance.doSave();
            StandInPlayer.RunFor(2f);

            GameRun.NewProfile("new-phone");
            // The failed login must leave the new profile at 0 coins, so the 340 seen later can
            // only come from the successful login restoring the save.
            Assert.Equal(AccountManager.LoginResult.WRONG_PASSWORD, login("ann@example.com", "wrong12"));
            Assert.Equal(0, CurrencyManager.GetCurrentMoney());
            Assert.Equal(AccountManager.LoginResult.SUCCESS, login("ann@example.com", "secret1"));
            StandInPlayer.RunFor(2f);
            Assert.Equal(340, CurrencyManager.GetCurrentMoney());
        }
    }
}
