using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The hero in a mission and its clone (jobs 13 and 18), and an equipped skin on a mission's unit (job 14).</summary>
public class HeroTests
{
    private static string screen() { return GameRun.Type("screen"); }

    private static void pick(int card)
    {
        GameRun.Type("tap UnitCardController#" + card + ".setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 2");
    }

    private static void untilDied()
    {
        for (int i = 0; i < 120 && !screen().Contains("Your clone died"); i++) GameRun.Type("wait 0.5");
        Assert.Contains("UI/DeathDialog/Title: Your clone died", screen());
    }

    private static UnitCardController card(int n)
    {
        return Object.FindObjectsOfType<UnitCardController>()[n];
    }

    [Fact]
    public void TheHeroPickedInAMissionComesBackAsItsCloneInTheNextRound()
    {
        GameRun.NewProfile();
        GameRun.Start(11); // the rescue mission frees the hero
        GameRun.Type("wait 12");
        pick(0);
        GameRun.Type("tap UnitUIManager.shoot True", "tap UnitUIManager.goRight True", "wait 5", "tap UnitUIManager.goRight False", "wait 10");
        Assert.Contains("UI/MissionCompleted/Title: Mission completed", screen());

        HeroProgressManager progress = mUserProgressManager.Instance.getHeroProgress();
        progress.EquipItem(ItemType.BODY, BodyItemSettings.getSettings().getBodyItem(204));     // the jetpack
        progress.EquipItem(ItemType.WEAPON, WeaponItemSettings.getSettings().getWeaponItem(404)); // the sniper rifle

        StandInPlayer.Reset();
        GameRun.Start(7);
        GameRun.Type("wait 12");
        Assert.Contains("UI/UnitSelection/Cards/Card(Clone)/PricePanel/Price: 120\nUI/UnitSelection/Cards/Card(Clone)/Name: Hero", screen());
        Assert.False(card(4).GetComponent<Toggle>().enabled); // a round starts with no money
        pick(0);
        GameRun.Type("tap UnitUIManager.goRight True", "wait 2", "tap UnitUIManager.goRight False");
        untilDied();
        MoneyManager.instance.setMoney(120); // the coins the earlier rounds brought in
        GameRun.Type("tap DeathDialogController.nextRound");

        UnitCardController heroCard = card(4);
        Assert.Equal("Hero", heroCard.transform.Find("Name").GetComponent<Text>().text);
        Assert.True(heroCard.GetComponent<Toggle>().enabled);
        pick(4);
        Assert.Contains("UI/TopPanel/Money: 0", screen());
        HeroUnitController hero = GameRun.Find<HeroUnitController>();
        Assert.Equal(69, hero.getUnitId());
        GameRun.Type("tap HeroUIManager.shoot True", "tap HeroUIManager.changeAim 0.8", "tap HeroUIManager.goRight True", "wait 3",
            "tap HeroUIManager.shoot False", "tap HeroUIManager.jumpUp True", "wait 1", "tap HeroUIManager.jumpUp False");
        untilDied();
        float diedAt = hero.transform.position.x;
        Assert.True(diedAt > 4);
        GameRun.Type("tap DeathDialogController.nextRound");

        pick(0);
        HeroCloneController clone = GameRun.Find<HeroCloneController>();
        Assert.NotNull(clone);
        Assert.NotNull(clone.GetComponentInChildren<HeroWeaponController>());
        GameRun.Type("wait 1");
        Assert.True(clone.GetComponent<Animator>().GetBool("shooting"));
        Assert.NotEmpty(Object.FindObjectsOfType<SniperBulletController>()); // the clone's rifle fires
        for (int i = 0; i < 120 && !clone.GetComponent<Animator>().GetBool("dead"); i++) GameRun.Type("wait 0.5");
        Assert.True(clone.GetComponent<Animator>().GetBool("dead"));
        Assert.Equal(diedAt, clone.transform.position.x, 1);
    }

    [Fact]
    public void AnEquippedSkinShowsOnTheUnitSpawnedInAMission()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        CurrencyManager.AddMoney(300);
        GameRun.Type("tap SkinCardController#0.clicked", "tap ShopItemPurchaseConfirmationController.yes", "tap SkinCardController#0.clicked");
        Assert.True(SkinsManager.Instance.isSkinEquipped(1));

        StandInPlayer.Reset();
        GameRun.Start(7);
        GameRun.Type("wait 12");
        pick(0);
        HatSkinController head = GameRun.Find<PlayerCharacter>().GetComponentInChildren<HatSkinController>();
        Assert.NotNull(head.transform.Find("afrohead(Clone)"));
        Assert.False(head.GetComponent<SpriteRenderer>().enabled);
        Assert.False(head.hat.GetComponent<SpriteRenderer>().enabled);
    }
    [Fact]
    public void ItemsAreDiscoveredByAMissionsStarsAndByACoopLevel()
    {
        GameRun.NewProfile();
        GameRun.Start(0); // the start tracks the items not yet discovered
        GameRun.Type("tap MainMenuNavigator.GoToMissions", "tap MissionsSelectNavigator.GoToMission 11", "tap MissionsSelectNavigator.GoToMissionFinal", "wait 12");
        pick(0);
        GameRun.Type("tap UnitUIManager.shoot True", "tap UnitUIManager.goRight True", "wait 5", "tap UnitUIManager.goRight False", "wait 10");
        Assert.Contains("UI/MissionCompleted/Title: Mission completed", screen());
        Assert.True(mUserProgressManager.Instance.getHeroProgress().isItemDiscovered(104)); // the goggles: "The Rescue" with 2 stars

        GameRun.Type("tap UiManager.exitPressed", "tap MissionsSelectNavigator.GoToShop", "tap HeroButtonController.clicked",
            "tap HeroDetailController.chooseHead", "tap HeroItemSelectionCardController#1.clicked");
        Assert.Contains("Selection/Detail/itemName: Sniper goggles", screen());
        CurrencyManager.AddMoney(200);
        GameRun.Type("tap HeroItemDetailController.equip");
        Assert.Equal(0, CurrencyManager.GetCurrentMoney());
        Assert.True(HeadItemSettings.getSettings().getHeadItem(104).isUnlocked());

        GameRun.Type("tap HeroItemSelectionController.hideSelection", "tap HeroDetailController.chooseBody", "tap HeroItemSelectionCardController#1.clicked");
        Assert.Contains("ToastMessage(Clone)/Message: Locked! / Complete \"The Co-op Arena\" (Cooperation mode)", screen());
        mCoopLevelsProgressManager.trackLevelCompleted(14, 2); // what the co-op completed dialog records
        GameRun.Type("tap HeroItemSelectionCardController#1.clicked");
        Assert.Contains("Selection/Detail/itemName: Jetpack", screen());
    }
}
