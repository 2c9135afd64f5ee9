/*
 * Weapon slot item that adds ability text, aiming and cooldown flags, the prefabs for singleplayer
 * and coop play, and an animator controller.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Weapon item", menuName = "Hero/Items/Weapon")]
public class WeaponItem : Item {

    [SerializeField]
    private string abilityText;
    [SerializeField]
    private bool canAim;
    [SerializeField]
    private bool cooldown;
    [SerializeField]
    private HeroWeaponController weaponPrefab;
    [SerializeField]
    private mHeroWeaponController coopWeaponPrefab;
    [SerializeField]
    private RuntimeAnimatorController animator;

    public string getAbilityText() {
        return abilityText;
    }

    public override string getType() {
        return "weapon";
    }

    /// <summary>
    /// As for body items, text of two characters or fewer means no ability, and null is handled.
    /// </summary>
    public bool hasAbility() {
        if (abilityText == null) {
            return false;
        }
        return abilityText.Length > 2;
    }

    public bool getCanAim() {
        return canAim;
    }

    public bool hasCooldown() {
        return cooldown;
    }

    public HeroWeaponController getWeaponPrefab() {
        return weaponPrefab;
    }

    /// <summary>
    /// The coop prefab is the networked weapon controller, which flips by mirroring its X scale.
    /// </summary>
    public mHeroWeaponController getCoopWeaponPrefab() {
        return coopWeaponPrefab;
    }

    public RuntimeAnimatorController getAnimator() {
        return animator;
    }

}
