/*
 * Fills the hero stats panel from a Hero. Base values come from its hero type, and bonuses are
 * printed with a sign; defense and speed bonuses are also coloured by sign. Both ability slots are
 * reset and then filled from the body and weapon items, so showing another hero leaves no stale
 * ability.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroStatsPanelController : MonoBehaviour
{
    [SerializeField] private Text baseAttack;
    [SerializeField] private Text bonusAttack;

    [SerializeField] private Text baseDefense;
    [SerializeField] private Text bonusDefense;

    [SerializeField] private Text baseSpeed;
    [SerializeField] private Text bonusSpeed;

    [SerializeField] private Color positiveAmountColor;
    [SerializeField] private Color negativeAmountColor;

    [SerializeField] private Text ability1Text;
    [SerializeField] private Image ability1Image;
    [SerializeField] private GameObject ability1None;
    [SerializeField] private Text ability2Text;
    [SerializeField] private Image ability2Image;
    [SerializeField] private GameObject ability2None;

    public void showStats(Hero hero)
    {
        baseAttack.text = string.Empty + hero.getHeroType().getDefaultAttack();
        // The attack bonus always gets a "+" prefix and keeps the colour set in the scene.
        bonusAttack.text = "+" + hero.getBonusAttack();

        baseDefense.text = string.Empty + hero.getHeroType().getDefaultDefense();

        // A negative value prints "-" followed by its magnitude, e.g. -3 gives "-3" in the
        // negative colour; zero counts as positive and shows "+0".
        if (hero.getBonusDefense() < 0)
        {
            bonusDefense.text = "-" + (-hero.getBonusDefense());
            bonusDefense.color = negativeAmountColor;
        }
        else
        {
            bonusDefense.text = "+" + hero.getBonusDefense();
            bonusDefense.color = positiveAmountColor;
        }
        
        baseSpeed.text = string.Empty + hero.getHeroType().getDefaultSpeed();

        if (hero.getBonusSpeed() < 0)
        {
            bonusSpeed.text = "-" + (-hero.getBonusSpeed());
            bonusSpeed.color = negativeAmountColor;
        }
        else
        {
            bonusSpeed.text = "+" + hero.getBonusSpeed();
            bonusSpeed.color = positiveAmountColor;
        }


        // Both slots return to their "none" state first, so an item without an ability leaves its
        // slot empty.
        hideAbilities();
        if (hero.Body.hasAbility())
        {
            showAbility1(hero.Body.getOutgameSprite(), hero.Body.getAbilityText());
        }

        // The weapon takes slot 1 when the body has no ability, otherwise slot 2; e.g. if only the
        // weapon has an ability it shows in slot 1 and slot 2 stays "none".
        if (hero.Weapon.hasAbility())
        {
            if (!hero.Body.hasAbility())
            {
                showAbility1(hero.Weapon.getOutgameSprite(), hero.Weapon.getAbilityText());
            }
            else
            {
                showAbility2(hero.Weapon.getOutgameSprite(), hero.Weapon.getAbilityText());
            }
        }
    }

    private void hideAbilities()
    {
        ability1None.SetActive(true);
        ability1Image.gameObject.SetActive(false);
        ability1Text.gameObject.SetActive(false);

        ability2None.SetActive(true);
        ability2Image.gameObject.SetActive(false);
        ability2Text.gameObject.SetActive(false);
    }

    /// <summary>
    /// showAbility1 and showAbility2 do the same work for their own slot: hide the placeholder,
    /// show the image and text, then set both.
    /// </summary>
    private void showAbility1(Sprite itemImage, string text)
    {
        ability1None.SetActive(false);

        ability1Text.gameObject.SetActive(true);
        ability1Image.gameObject.SetActive(true);

        ability1Image.sprite = itemImage;
        ability1Text.text = text;
    }

    private void showAbility2(Sprite itemImage, string text)
    {
        ability2None.SetActive(false);

        ability2Text.gameObject.SetActive(true);
        ability2Image.gameObject.SetActive(true);

        ability2Image.sprite = itemImage;
        ability2Text.text = text;
    }
}
