/*
 * Runs the hero equipment screen for the current hero held in user progress. Start unlocks the
 * Armstrong type, highlights the current genotype and renders the screen. render refreshes the
 * four equipment cards, the price, the stats panel and the preview. Each choose method lists the
 * slot's items that the current genotype supports and opens the selection panel with the equipped
 * item, hiding the preview. The selection callback equips a non-null pick and renders again, which
 * also restores the preview.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroDetailController : PanelNavigator
{

    [SerializeField]
    private HeroItemSelectionController itemSelection;
    [SerializeField]
    private GameObject armstrongGenotype;
    [SerializeField]
    private GameObject baldrickGenotype;
    [SerializeField]
    private GameObject carlGenotype;
    [SerializeField]
    private Text priceText;
    [SerializeField]
    private HeroStatsPanelController statsPanel;
    [SerializeField]
    private GameObject heroPreview;
    [SerializeField]
    private HeroComposer heroComposer;
    /// <summary>
    /// The preview's original scale is captured in Start so that showHeroPreview can restore it
    /// after hiding the preview with a zero scale.
    /// </summary>
    private Vector3 heroScale;

    [SerializeField]
    private CardTipController[] heroUnlockedTipCards;

    [SerializeField]
    private HeroItemCardController headCard;
    [SerializeField]
    private HeroItemCardController legsCard;
    [SerializeField]
    private HeroItemCardController bodyCard;
    [SerializeField]
    private HeroItemCardController weaponCard;

    protected override void Start()
    {
        // The tips coroutine is started before base.Start, and it waits two real-time seconds
        // before showing anything.
        StartCoroutine(showTips());
        base.Start();
        // The Armstrong type is unlocked every time this screen starts, so it is always available.
        Singleton<mUserProgressManager>.Instance.getHeroProgress().unlockHeroType(GenoType.ARMSTRONG.getId());
        // This must come before render, because showHeroPreview(true) applies this saved scale.
        heroScale = heroPreview.transform.localScale;
        checkSelectedGenotype();
        render();
    }

    private void render()
    {
        fillEquip();
        setPrice();
        statsPanel.showStats(Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero());
        showHeroPreview(true);
        heroComposer.composeHero(false);
    }

    private void checkSelectedGenotype ()
    {
        // Only the three known genotypes are matched; any other id leaves every genotype animator
        // unselected.
        int heroId = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().getGenoType().getId();
        if (heroId == GenoType.ARMSTRONG.getId())
        {
            armstrongGenotype.GetComponent<Animator>().SetBool("selected", true);
        }
        else if (heroId == GenoType.BALDRICK.getId())
        {
            baldrickGenotype.GetComponent<Animator>().SetBool("selected", true);
        }
        else if (heroId == GenoType.CARL.getId())
        {
            carlGenotype.GetComponent<Animator>().SetBool("selected", true);
        }
    }

    public override void hide()
    {
        base.hide();
        // After the panel closes, the shared preview is drawn again so it shows the equipment
        // chosen here.
        HeroPreviewController.instance.renderPreview();
    }

    public void chooseWeapon ()
    {
        GenoType genotype = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().getGenoType();
        // Only items that the current hero's genotype supports are offered.
        List<Item> resultingList = new List<Item>();

        foreach (WeaponItemStruct item in WeaponItemSettings.getSettings().getWeaponItems())
        {
            if(item.weaponItem.isSupportedByGenotype(genotype)) {
                resultingList.Add(item.weaponItem);
            }
        }

        // The panel calls back with null when it closes without a choice. render runs in both
        // cases, which also brings the preview back.
        itemSelection.showSelection(resultingList, (Item item) => {
            if(item != null) {
                Singleton<mUserProgressManager>.Instance.getHeroProgress().EquipItem(ItemType.WEAPON, item);
            }
            render();
        }, Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().Weapon);
        // The preview is hidden after the panel opens so it does not cover the selection cards.
        showHeroPreview(false);
    }

    public void chooseBody()
    {
        GenoType genotype = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().getGenoType();
        List<Item> resultingList = new List<Item>();

        foreach (BodyItemStruct item in BodyItemSettings.getSettings().getBodyItems())
        {
            if (item.bodyItem.isSupportedByGenotype(genotype))
            {
                resultingList.Add(item.bodyItem);
            }
        }

        itemSelection.showSelection(resultingList, (Item item) => {
            if (item != null)
            {
                Singleton<mUserProgressManager>.Instance.getHeroProgress().EquipItem(ItemType.BODY, item);
            }
            render();
        }, Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().Body);
        showHeroPreview(false);
    }

    public void chooseHead()
    {
        GenoType genotype = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().getGenoType();
        List<Item> resultingList = new List<Item>();

        foreach (HeadItemStruct item in HeadItemSettings.getSettings().getHeadItems())
        {
            if (item.headItem.isSupportedByGenotype(genotype))
            {
                resultingList.Add(item.headItem);
            }
        }

        itemSelection.showSelection(resultingList, (Item item) => {
            if (item != null)
            {
                Singleton<mUserProgressManager>.Instance.getHeroProgress().EquipItem(ItemType.HEAD, item);
            }
            render();
        }, Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().Head);
        showHeroPreview(false);
    }

    public void chooseLegs()
    {
        GenoType genotype = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().getGenoType();
        List<Item> resultingList = new List<Item>();

        foreach (LegsItemStruct item in LegsItemSettings.getSettings().getLegsItems())
        {
            if (item.legsItem.isSupportedByGenotype(genotype))
            {
                resultingList.Add(item.legsItem);
            }
        }

        itemSelection.showSelection(resultingList, (Item item) => {
            if (item != null)
            {
                Singleton<mUserProgressManager>.Instance.getHeroProgress().EquipItem(ItemType.LEGS, item);
            }
            render();
        }, Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().Legs);
        showHeroPreview(false);
    }

    private void showHeroPreview (bool on)
    {
        // Hiding sets the scale to zero and moves the preview up by 10000. Showing removes that
        // offset only when y is at least 9000, so a show call on a preview that is already visible
        // does not move it down.
        heroPreview.transform.localScale = on ? heroScale : new Vector3(0f, 0f, 0f);
        if(!on)
        {
            heroPreview.transform.position += new Vector3(0f, 10000f, 0f);
        }
        else
        {
            if(heroPreview.transform.position.y >= 9000f)
            {
                heroPreview.transform.position -= new Vector3(0f, 10000f, 0f);
            }
        }
    }

    private void fillEquip ()
    {
        Hero hero = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero();
        headCard.showItem(hero.Head);
        legsCard.showItem(hero.Legs);
        bodyCard.showItem(hero.Body);
        weaponCard.showItem(hero.Weapon);
    }

    private void setPrice ()
    {
        // The text shows the blue coin price of the current loadout; it is zero in build index 4.
        priceText.text = "" + Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getBluePrice();
    }

    public void tryInShowroom ()
    {
        ShopNavigator.instance.showHeroShowroom();
    }

    IEnumerator showTips()
    {
        // A persisted flag under "ht2" makes the tips appear only once. The flag is set before the
        // cards are shown, so closing the screen during the tips does not bring them back.
        if(!PersistedValue.getPersistedInt("ht2").getBool()) {
            yield return new WaitForSecondsRealtime(2f);
            PersistedValue.getPersistedInt("ht2").setBool(true);
            CardTipsController.showTips(heroUnlockedTipCards, () =>
            {
            });
        }
    }
}
