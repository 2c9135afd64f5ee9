using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop (scene 2) and the showroom (scene 3): jobs 11 to 16.</summary>
public class ShopTests
{
    /// <summary>
    /// Returns the first Text whose path ends with the suffix, in the order FindObjectsOfType
    /// yields them, or null when none matches; the skin test relies on that null to see a price
    /// label gone.
    /// </summary>
    private static string text(string path)
    {
        foreach (Text t in Object.FindObjectsOfType<Text>())
            if (StandInConsole.Path(t.transform).EndsWith(path)) return t.text;
        return null;
    }

    private static void restartShop()
    {
        StandInPlayer.Reset();
        GameRun.Start(2);
    }

    [Fact]
    public void BuyACloneUnitWithAndWithoutEnoughCoins()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        GameRun.Type("tap ShopCloneCardController#2.clicked");
        Assert.Equal("Sniper", text("UnitDetail/unitName"));
        GameRun.Type("tap UnitDetailDialogController.buyClicked");
        // With no coins the missing amount is 500, which is the whole Sniper price.
        Assert.Equal("500", text("NoCoins/missingAmount"));

        // The purchase takes 620 down to 620 - 500 = 120.
        CurrencyManager.AddMoney(620);
        GameRun.Type("tap ShopCloneCardController#2.clicked", "tap UnitDetailDialogController.buyClicked");
        Assert.Equal("Do you want to buy Sniper?", text("Confirmation/message"));
        GameRun.Type("tap ShopItemPurchaseConfirmationController.yes");
        Assert.Equal(120, CurrencyManager.GetCurrentMoney());
        Assert.Equal("Sniper unlocked", text("ToastMessage(Clone)/Message"));

        restartShop();
        ShopCloneCardController sniper = System.Array.Find(Object.FindObjectsOfType<ShopCloneCardController>(),
            card => card.transform.Find("unitName").GetComponent<Text>().text == "Sniper");
        // An owned card shows its Owned mark and hides its price after the reload.
        Assert.True(sniper.transform.Find("Owned").gameObject.activeSelf);
        Assert.False(sniper.transform.Find("Price").gameObject.activeSelf);
    }

    [Fact]
    public void TryAUnitAndTheHeroInTheShowroomAndComeBack()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        // With card 1, the same buy tap lands in build index 3, the showroom, with a Bazooka
        // spawned.
        GameRun.Type("tap ShopCloneCardController#1.clicked", "tap UnitDetailDialogController.buyClicked");
        Assert.Equal(3, MainSceneManager.getCurrentBuildIndex());
        Assert.Equal("Bazooka(Clone)", ShowroomController.instance.unit.name);
        GameRun.Type("press Shoot", "wait 1", "release Shoot");
        Assert.True(GameRun.DummyHealth() < 1f);
        float health = GameRun.DummyHealth();
        // Setting the slider to 1 turns the shooting point almost straight up (right.y above 0.9),
        // so the dummy's health stays where it was.
        GameRun.Type("tap Slider.set_value 1", "wait 3", "press Shoot", "wait 1", "release Shoot");
        Assert.True(ShowroomController.instance.unit.transform.Find("ShootPlace").right.y > 0.9f);
        Assert.Equal(health, GameRun.DummyHealth()); // aimed up: over it
        GameRun.Type("tap ShowroomUiManager.exitPressed");
        Assert.Equal(2, MainSceneManager.getCurrentBuildIndex());
        // Leaving a unit trial returns to the shop with no hero detail open.
        Assert.Null(GameRun.Find<HeroDetailController>());

        // Completing level 11 makes the hero button work; the next test shows the locked toast
        // before this.
        LevelsProgressManager.trackLevelCompleted(11, 8, 100);
        GameRun.Type("tap HeroButtonController.clicked", "tap HeroDetailController.tryInShowroom");
        Assert.Equal("Hero(Clone)", ShowroomController.instance.unit.name);
        GameRun.Type("press Plain", "wait 1", "release Plain");
        Assert.Equal(24, GameObject.Find("TrainingDummy").layer);
        GameRun.Type("tap ShowroomUiManager.exitPressed");
        Assert.Equal(2, MainSceneManager.getCurrentBuildIndex());
        // Leaving the hero trial returns to the shop with the hero detail open again.
        Assert.NotNull(GameRun.Find<HeroDetailController>());
    }

    [Fact]
    public void HeroLockedThenBuyAndEquipAnItem()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        GameRun.Type("tap HeroButtonController.clicked");
        Assert.Equal("Locked \n complete \"The Hero\" mission", text("ToastMessage(Clone)/Message"));
        Assert.Null(GameRun.Find<HeroDetailController>());

        LevelsProgressManager.trackLevelCompleted(11, 8, 100);
        restartShop();
        GameRun.Type("tap HeroButtonController.clicked", "tap HeroDetailController.chooseHead", "tap HeroItemSelectionCardController#1.clicked");
        // Head item 1 stays locked behind a star requirement on another mission.
        Assert.Equal("Locked!\nComplete \"The Rescue\" with 2 stars", text("ToastMessage(Clone)/Message"));
        GameRun.Type("tap HeroItemSelectionController.hideSelection", "tap HeroDetailController.chooseWeapon",
            "tap HeroItemSelectionCardController#1.clicked", "tap HeroItemDetailController.equip");
        Assert.Equal("Sniper rifle", text("Detail/itemName"));
        // Without coins the equip tap only raises a toast, while the detail still shows the rifle
        // and a +2 attack bonus.
        Assert.Equal("Not enough coins", text("ToastMessage(Clone)/Message"));
        Assert.Equal("+2", text("Stats/bonusAttack"));

        CurrencyManager.AddMoney(1000);
        GameRun.Type("tap HeroItemDetailController.equip");
        // 1000 - 300 = 700, so the rifle costs 300; the button then reads EQUIP and a second tap
        // equips it.
        Assert.Equal(700, CurrencyManager.GetCurrentMoney());
        Assert.Equal("EQUIP", text("Detail/Equip"));
        GameRun.Type("tap HeroItemDetailController.equip");
        Assert.Equal("+5", text("Stats/bonusAttack"));
        Assert.Equal("Aimed shot that goes through enemies", text("Stats/ability1Text"));
        Assert.Equal("80", text("HeroDetail(Clone)/Price"));
        HeroComposer preview = GameObject.Find("HeroDetail(Clone)").transform.Find("Preview/Hero").GetComponent<HeroComposer>();
        // The preview hero switches to the rifle's animator and gains its weapon controller.
        Assert.Equal("SniperRifle", preview.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.NotNull(preview.GetComponentInChildren<HeroSniperRifleController>());
    }

    [Fact]
    public void UnlockAndEquipASkin()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        Assert.Equal("300", text("Skins/Afro/Price/Text"));
        CurrencyManager.AddMoney(100);
        GameRun.Type("tap SkinCardController#0.clicked");
        // 100 coins against a price of 300 leaves 200 missing.
        Assert.Equal("200", text("NoCoins/missingAmount"));
        CurrencyManager.AddMoney(250);
        GameRun.Type("tap SkinCardController#0.clicked");
        Assert.Equal("Do you want to buy Afro?", text("Confirmation/message"));
        GameRun.Type("tap ShopItemPurchaseConfirmationController.yes");
        // 100 + 250 = 350 coins, minus 300, leaves 50.
        Assert.Equal(50, CurrencyManager.GetCurrentMoney());
        Assert.Null(text("Skins/Afro/Price/Text"));
        Assert.Equal("EQUIP", text("Skins/Afro/Equip"));
        // Tapping an owned skin equips it.
        GameRun.Type("tap SkinCardController#0.clicked");
        Assert.Equal("EQUIPPED", text("Skins/Afro/Equipped"));

        restartShop();
        // The equipped skin survives the reload, while the other skin keeps its 300 price.
        Assert.True(SkinsManager.Instance.isSkinEquipped(1));
        Assert.Equal("EQUIPPED", text("Skins/Afro/Equipped"));
        Assert.Equal("300", text("Skins/Santa/Price/Text"));
    }

    [Fact]
    public void PlayASoundtrack()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        Assert.Equal("$0.01", text("Music/Metal/Price"));
        StandInBilling.Paid = false;
        GameRun.Type("tap MusicCardController#0.clicked");
        // An unpaid purchase leaves the default soundtrack playing.
        Assert.Equal(SOUNDTRACK_TYPE.DEFAULT, Singleton<mMusicManager>.Instance.getCurrentMusicType());
        StandInBilling.Paid = true;
        GameRun.Type("tap MusicCardController#0.clicked");
        // Billing is unpaid again before the play tap, so playing an owned track does not need a
        // new payment.
        StandInBilling.Paid = false;
        Assert.Equal("PLAY", text("Music/Metal/Playing"));
        GameRun.Type("tap MusicCardController#0.clicked");
        Assert.Equal("PLAYING", text("Music/Metal/Playing"));
        // Exactly one line on screen ends with ": PLAYING".
        Assert.Single(StandInConsole.Screen().Split('\n'), l => l.EndsWith(": PLAYING")); // on the playing track's card alone
        Assert.Equal("metal", AudioSource.playedClips[AudioSource.playedClips.Count - 1]);
        Assert.Equal(SOUNDTRACK_TYPE.METAL, Singleton<mMusicManager>.Instance.getCurrentMusicType());
    }

    [Fact]
    public void StorePurchaseUnpaidGrantsNothingAndAVideoPaysCoins()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        int purchases = 0;
        // Counts onCoinsPurchased events to tell a granted store purchase from an unpaid one.
        Singleton<GlobalCallbacksManager>.Instance.onCoinsPurchased += (price, currency, amount) => purchases++;
        Assert.Equal("$0.01", text("Coins1000/Price"));
        GameRun.Type("tap InAppPurchase#0.clicked");
        Assert.Equal(0, CurrencyManager.GetCurrentMoney());
        // An unpaid store purchase grants no coins and raises no event.
        Assert.Equal(0, purchases);

        GameRun.Type("tap VideoButtonController.clicked", "wait 3");
        Assert.Equal(50, CurrencyManager.GetCurrentMoney());
        mCoinsEarnedDialogController dialog = GameRun.Find<mCoinsEarnedDialogController>();
        Assert.Equal("Canvas", dialog.transform.parent.name);
        Assert.Contains(dialog.GetComponentsInChildren<Text>(), t => t.text == "50");
        // The video pays 50 coins, shows its dialog under the Canvas and hides its own button.
        Assert.Null(GameRun.Find<VideoButtonController>());

        StandInBilling.Paid = true;
        GameRun.Type("tap InAppPurchase#0.clicked");
        // 50 + 1000 = 1050 once billing pays.
        Assert.Equal(1050, CurrencyManager.GetCurrentMoney());
        Assert.Equal(1, purchases);

        GameRun.Type("wait 300", "tap VideoButtonController.clicked", "wait 3"); // the video's button is back after its five minutes
        // A second video adds 50 more: 1050 + 50 = 1100.
        Assert.Equal(1100, CurrencyManager.GetCurrentMoney());
    }
}
