using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The units beyond the first four: bought in the shop and played, each with its own movement and weapon (jobs 11, 12, 18).</summary>
public class UnitTests
{
    [Fact]
    public void EachNewUnitIsBoughtInTheShopAndPlayedInTheShowroom()
    {
        GameRun.NewProfile();
        CurrencyManager.AddMoney(800 + 1200 + 1500 + 700 + 2000);
        GameRun.Start(2);
        string[] names = { "Juggernaut", "Android", "Helicopter", "Jetpack", "Giant" };
        int order = int.MinValue;
        for (int id = 4; id <= 8; id++)
        {
            string card = "tap ShopCloneCardController#" + id + ".clicked";
            GameRun.Type(card, "tap UnitDetailDialogController.buyClicked", "tap ShopItemPurchaseConfirmationController.yes");
            Assert.True(Singleton<mUserProgressManager>.Instance.isUnitUnlocked(id));
            GameRun.Type(card, "tap UnitDetailDialogController.buyClicked", "wait 2"); // an owned unit is tried in the showroom
            GameObject unit = ShowroomController.instance.unit;
            Assert.Equal(names[id - 4] + "(Clone)", unit.name);
            int head = unit.transform.Find("Head").GetComponent<SpriteRenderer>().sortingOrder;
            Assert.True(head > order); // each unit spawned drawn in front of the ones before
            order = head;
            float y = unit.transform.position.y;
            GameRun.Type("press Jump"); // held for the second that each command runs
            float jumped = unit.transform.position.y - y;
            GameRun.Type("release Jump", "wait 4", "press Right", "wait 0.5", "release Right");
            Assert.Equal(id == 4, GameRun.DummyHealth() < 1f); // the Juggernaut's gun fires by itself at the dummy in sight
            GameRun.Type("press Shoot");
            if (id == 5) Assert.True(unit.transform.Find("Laser/Beam").gameObject.activeSelf);
            GameRun.Type("wait 2", "release Shoot");
            if (id == 5) Assert.False(unit.transform.Find("Laser/Beam").gameObject.activeSelf); // the laser stops with the finger
            if (id == 6 || id == 7) Assert.True(jumped > 4.2f); // they fly while jump is held
            else Assert.True(jumped < 4.2f);
            Assert.True(GameRun.DummyHealth() < 1f);
            GameRun.Type("tap ShowroomUiManager.exitPressed");
        }
        Assert.Equal(0, CurrencyManager.GetCurrentMoney());
    }

    // The unit dies as the enemies' fire would kill it; the next round is started from the death dialog.
    private static void dies()
    {
        GameRun.Find<PlayerCharacter>().GetComponent<PlayerHealthCounter>().getHit(1000);
        GameRun.Type("wait 3", "tap DeathDialogController.nextRound", "wait 2");
    }

    [Fact]
    public void TheJuggernautIsPickedWithTheRoundsMoneyAndItsGunComesBackWithItsClone()
    {
        GameRun.NewProfile();
        mBoughtItemsManager.Instance.setUnitBought(4, 0);
        GameRun.Start(7);
        GameRun.Type("wait 5", "tap CardTipsController.nextCard", "wait 16", "tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 2");
        MoneyManager.instance.addMoney(75); // the coins of three kills
        dies();
        int card = System.Array.FindAll(Object.FindObjectsOfType<UnitCardController>(), c => c.GetComponent<UnityEngine.UI.Toggle>().enabled)
            .ToList().FindIndex(c => c.transform.Find("Name").GetComponent<UnityEngine.UI.Text>().text == "Juggernaut"); // among the cards a finger can pick
        int voices = AudioSource.playedClips.Count(c => c == "1");
        GameRun.Type("tap UnitCardController#" + card + ".setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 4");
        Assert.Equal(0, MoneyManager.instance.getMoney());
        PlayerCharacter juggernaut = GameRun.Find<PlayerCharacter>();
        Assert.Equal(4, juggernaut.getUnitId());
        Assert.Equal(voices + 1, AudioSource.playedClips.Count(c => c == "1")); // its voice as it comes
        GameRun.Type("press Right", "wait 4", "release Right", "wait 2");
        GameRun.Type("press Jump", "release Jump");
        Assert.Equal(voices + 2, AudioSource.playedClips.Count(c => c == "1")); // and as it jumps
        dies();
        GameRun.Type("tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 3");
        JuggernautCloneController clone = GameRun.Find<JuggernautCloneController>();
        Transform gun = clone.transform.Find("Gun");
        float angle = gun.localEulerAngles.z;
        bool fired = false;
        for (int i = 0; i < 12; i++)
        {
            GameRun.Type("wait 0.5");
            fired |= clone.GetComponent<Animator>().GetBool("shooting2");
        }
        Assert.NotEqual(angle, gun.localEulerAngles.z); // the recorded sweep of its gun
        Assert.True(fired); // and its second shot
    }
}
