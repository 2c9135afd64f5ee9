/*
 * Plays the hero through missions and the showroom: freed in a rescue mission, fielded in a later
 * mission with its equipped items, then replayed by its clone in the next round, and its items
 * found through mission stars and a co-op level, bought and tried. A bought skin is also checked
 * on a mission's unit. Each test starts on a new profile, and StandInPlayer.Reset followed by
 * GameRun.Start moves between scenes while the profile's progress stays. Small helpers wrap the
 * console commands for picking a unit card, waiting out a death and buying items, so each test
 * reads as taps, waits and asserts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The hero in a mission and its clone (jobs 13 and 18), and an equipped skin on a mission's unit (job 14).</summary>
public class HeroTests
{
    /// <summary>
    /// The console's screen command prints each shown text as path and text, which the asserts
    /// search.
    /// </summary>
    private static string screen() { return GameRun.Type("screen"); }

    private static void pick(int card)
    {
        // The card number counts only the cards that can be tapped; the two-second wait lets the
        // picked unit spawn before the next command.
        GameRun.Type("tap UnitCardController#" + card + ".setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 2");
    }

    private static void untilDied()
    {
        // Polls at most 120 half-seconds, 60 seconds of game time, then asserts, so a unit that
        // never dies fails here instead of looping on.
        for (int i = 0; i < 120 && !screen().Contains("Your clone died"); i++) GameRun.Type("wait 0.5");
        Assert.Contains("UI/DeathDialog/Title: Your clone died", screen());
    }

    private static UnitCardController heroCard()
    {
        // First throws when no card is named Hero, so a scene without the hero's card fails at
        // once.
        return Object.FindObjectsOfType<UnitCardController>().First(c => c.transform.Find("Name").GetComponent<Text>().text == "Hero");
    }

    [Fact]
    public void TheHeroPickedInAMissionComesBackAsItsCloneInTheNextRound()
    {
        GameRun.NewProfile();
        GameRun.Start(11); // the rescue mission frees the hero
        GameRun.Type("wait 12");
        pick(0);
        GameRun.Type("press Shoot", "press Right", "wait 5", "release Right", "wait 10");
        Assert.Contains("UI/MissionCompleted/Title: Mission completed", screen());

        // The items are equipped on the hero's progress directly, so the hero and later its clone
        // carry them into the next mission.
        HeroProgressManager progress = mUserProgressManager.Instance.getHeroProgress();
        progress.EquipItem(ItemType.BODY, BodyItemSettings.getSettings().getBodyItem(204));     // the jetpack
        progress.EquipItem(ItemType.WEAPON, WeaponItemSettings.getSettings().getWeaponItem(404)); // the sniper rifle

        StandInPlayer.Reset();
        GameRun.Start(7);
        GameRun.Type("wait 5", "tap CardTipsController.nextCard", "wait 16");
        // The two lines must appear one after the other: the card priced 120 is the one named
        // Hero.
        Assert.Contains("UI/UnitSelection/Cards/Card(Clone)/PricePanel/Price: 120\nUI/UnitSelection/Cards/Card(Clone)/Name: Hero", screen());
        Assert.False(heroCard().GetComponent<Toggle>().enabled); // a round starts with no money
        pick(0);
        GameRun.Type("press Right", "wait 2", "release Right");
        untilDied();
        MoneyManager.instance.setMoney(120); // the coins the earlier rounds brought in
        GameRun.Type("tap DeathDialogController.nextRound");

        // The card is looked up again because the next round builds the selection anew.
        UnitCardController card = heroCard();
        Assert.True(card.GetComponent<Toggle>().enabled);
        // pick counts only enabled cards, so the hero card's place is taken in that filtered list;
        // disabled cards in front of it would shift the raw index.
        pick(Object.FindObjectsOfType<UnitCardController>().Where(c => c.GetComponent<Toggle>().enabled).ToList().IndexOf(card)); // among the cards a finger can pick
        // Paying the hero's 120 out of the 120 given leaves 0.
        Assert.Contains("UI/TopPanel/Money: 0", screen());
        HeroUnitController hero = GameRun.Find<HeroUnitController>();
        Assert.Equal(69, hero.getUnitId());
        GameRun.Type("axis AimVertical -0.5", "axis AimVertical 0", "axis AimHorizontal 0.6", "axis AimVertical 0.8", // the aim stick let go fires on; held, aims
            "press Right", "wait 3", "press Jump", "wait 1", "release Jump");
        untilDied();
        // Where the hero died is kept; the clone next round replays that run and must stop at the
        // same x, compared rounded to one decimal.
        float diedAt = hero.transform.position.x;
        Assert.True(diedAt > 4);
        GameRun.Type("tap DeathDialogController.nextRound");

        pick(0);
        HeroCloneController clone = GameRun.Find<HeroCloneController>();
        Assert.NotNull(clone);
        Assert.NotNull(clone.GetComponentInChildren<HeroWeaponController>());
        // Waits up to five seconds, ten half-second steps, for a sniper bullet to appear.
        for (int i = 0; i < 10 && Object.FindObjectsOfType<SniperBulletController>().Length == 0; i++) GameRun.Type("wait 0.5");
        Assert.NotEmpty(Object.FindObjectsOfType<SniperBulletController>()); // the clone's rifle fires its one shot
        // Up to 60 seconds for the clone's animator to mark it dead, then the check fails if it
        // has not.
        for (int i = 0; i < 120 && !clone.GetComponent<Animator>().GetBool("dead"); i++) GameRun.Type("wait 0.5");
        Assert.True(clone.GetComponent<Animator>().GetBool("dead"));
        Assert.Equal(diedAt, clone.transform.position.x, 1);
    }

    [Fact]
    public void AnEquippedSkinShowsOnTheUnitSpawnedInAMission()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        // The 300 coins pay for the first skin: the first tap offers it, yes buys it, and a second
        // tap on the same card equips it.
        CurrencyManager.AddMoney(300);
        GameRun.Type("tap SkinCardController#0.clicked", "tap ShopItemPurchaseConfirmationController.yes", "tap SkinCardController#0.clicked");
        Assert.True(SkinsManager.Instance.isSkinEquipped(1));

        StandInPlayer.Reset();
        GameRun.Start(7);
        // Scene 7 shows its story card first, so it is tapped away before the 16 seconds of
        // preview.
        GameRun.Type("wait 5", "tap CardTipsController.nextCard", "wait 16");
        pick(0);
        HatSkinController head = GameRun.Find<PlayerCharacter>().GetComponentInChildren<HatSkinController>();
        // The skin shows as a child object named afrohead(Clone) under the head, while the head's
        // own sprite and the hat's are turned off.
        Assert.NotNull(head.transform.Find("afrohead(Clone)"));
        Assert.False(head.GetComponent<SpriteRenderer>().enabled);
        Assert.False(head.hat.GetComponent<SpriteRenderer>().enabled);
    }
    [Fact]
    public void ItemsAreDiscoveredByAMissionsStarsAndByACoopLevel()
    {
        GameRun.NewProfile();
        LevelsProgressManager.trackLevelCompleted(Level.TUTORIAL, 1, 60f); // a star opens the mission cards
        LevelsProgressManager.trackLevelCompleted(7, 3, 60f); // and five The Rescue
        LevelsProgressManager.trackLevelCompleted(8, 1, 60f);
        GameRun.Start(0); // the start tracks the items not yet discovered
        // Card 5 opens a mission detail and GoToMissionFinal starts it; the 12 seconds let its
        // preview end before a unit is picked.
        GameRun.Type("tap MainMenuNavigator.GoToMissions", "tap LevelCardController#5.clicked", "tap MissionsSelectNavigator.GoToMissionFinal", "wait 12");
        pick(0);
        GameRun.Type("press Shoot", "press Right", "wait 5", "release Right", "wait 10");
        Assert.Contains("UI/MissionCompleted/Title: Mission completed", screen());
        Assert.True(mUserProgressManager.Instance.getHeroProgress().isItemDiscovered(104)); // the goggles: "The Rescue" with 2 stars

        // Exits the won mission to mission select, then opens the shop's hero detail and the head
        // items, where card 1 is expected to be the goggles.
        GameRun.Type("tap UiManager.exitPressed", "tap MissionsSelectNavigator.GoToShop", "tap HeroButtonController.clicked",
            "tap HeroDetailController.chooseHead", "tap HeroItemSelectionCardController#1.clicked");
        Assert.Contains("Selection/Detail/itemName: Sniper goggles", screen());
        CurrencyManager.AddMoney(200);
        GameRun.Type("tap HeroItemDetailController.equip");
        // The 200 coins added are the whole price, so none remain once the goggles are bought.
        Assert.Equal(0, CurrencyManager.GetCurrentMoney());
        Assert.True(HeadItemSettings.getSettings().getHeadItem(104).isUnlocked());

        GameRun.Type("tap HeroItemSelectionController.hideSelection", "tap HeroDetailController.chooseBody", "tap HeroItemSelectionCardController#1.clicked");
        // A body not yet discovered answers with a toast naming the co-op level that unlocks it,
        // and no detail opens.
        Assert.Contains("ToastMessage(Clone)/Message: Locked! / Complete \"The Co-op Arena\" (Cooperation mode)", screen());
        mCoopLevelsProgressManager.trackLevelCompleted(14, 2); // what the co-op completed dialog records
        // The same card, tapped again once the co-op level is recorded, now opens its detail.
        GameRun.Type("tap HeroItemSelectionCardController#1.clicked");
        Assert.Contains("Selection/Detail/itemName: Jetpack", screen());
    }

    /// <summary>Buys and equips a body and a weapon in the hero detail (cards by their place in the genotype's list) and tries them in the showroom.</summary>
    private static GameObject tryItems(int body, int weapon)
    {
        // equip is tapped twice for each item: the first tap buys it and the second equips it, so
        // the coins must already cover each item.
        GameRun.Type("tap HeroDetailController.chooseBody", "tap HeroItemSelectionCardController#" + body + ".clicked", "tap HeroItemDetailController.equip", "tap HeroItemDetailController.equip",
            "tap HeroDetailController.chooseWeapon", "tap HeroItemSelectionCardController#" + weapon + ".clicked", "tap HeroItemDetailController.equip", "tap HeroItemDetailController.equip",
            "tap HeroDetailController.tryInShowroom", "wait 1");
        // The showroom's unit is returned so the test can look for the parts the chosen body and
        // weapon add.
        return ShowroomController.instance.unit;
    }

    [Fact]
    public void TheSpecialBodiesAndWeaponsAreBoughtEquippedAndTriedInTheShowroom()
    {
        GameRun.NewProfile();
        GameRun.Start(2);
        // Records mission 11, the rescue, as done, so the hero can be opened from the shop.
        LevelsProgressManager.trackLevelCompleted(11, 1, 30f);
        // 2950 in all covers the five items bought below; the last tryItems reuses weapon 3,
        // already owned, so the final balance of 0 shows each item charged once.
        CurrencyManager.AddMoney(700 + 700 + 800 + 350 + 400);
        GameRun.Type("tap HeroButtonController.clicked");

        GameObject hero = tryItems(2, 2); // the belly blaster and the laser rifle
        Assert.NotNull(hero.GetComponentInChildren<BellyBlasterController>());
        GameRun.Type("press Special", "release Special", "wait 1");
        Assert.True(GameRun.DummyHealth() < 1f && GameRun.DummyHealth() > 0f); // the belly's beam burns the dummy
        GameRun.Type("wait 2", "press Cooldown", "release Cooldown", "wait 2");
        // The dummy's layer changes once the rifle's beam has finished it.
        Assert.Equal(24, GameObject.Find("TrainingDummy").layer); // the rifle's beam finishes it

        GameRun.Type("tap ShowroomUiManager.exitPressed");
        hero = tryItems(3, 3); // the MK armor and the aimed assault rifle
        // The shield is found by name under the MK armor's body; it is on right after the special
        // and off three seconds later.
        GameObject shield = hero.GetComponentInChildren<MKArmorHeroBodyController>().transform.Find("ForceShield").gameObject;
        Assert.NotNull(hero.GetComponentInChildren<HeroAimedWeaponController>());
        GameRun.Type("press Special", "release Special");
        Assert.True(shield.activeSelf);
        GameRun.Type("wait 3");
        Assert.False(shield.activeSelf);

        GameRun.Type("tap ShowroomUiManager.exitPressed");
        hero = tryItems(4, 3); // the medkit vest: it drops its kits
        GameRun.Type("press Special", "release Special");
        Assert.Single(Object.FindObjectsOfType<MedkitController>());
        GameRun.Type("press Special", "release Special", "wait 5", "press Special", "release Special"); // its two kits spent, gone after their time
        Assert.Empty(Object.FindObjectsOfType<MedkitController>());
        // Every coin of the 2950 has been spent.
        Assert.Equal(0, CurrencyManager.GetCurrentMoney());
    }
}
