/*
 * Body slot item that adds ability text and the body prefabs for singleplayer, coop and UI.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Body item", menuName = "Hero/Items/Body")]
public class BodyItem : Item {

    [SerializeField]
    [Header("Body properties:")]
    private string abilityText;
    [SerializeField]
    private HeroBodyController bodyPrefab;
    [SerializeField]
    private mHeroBodyController coopBodyPrefab;
    [SerializeField]
    private GameObject uiPrefab;

    public string getAbilityText() {
        return abilityText;
    }

    public override string getType() {
        return "body";
    }

    /// <summary>
    /// Text of two characters or fewer counts as no ability, so a short or empty string shows none.
    /// </summary>
    public bool hasAbility() {
        if (abilityText == null) {
            return false;
        }
        return abilityText.Length > 2;
    }

    public HeroBodyController getBodyPrefab() {
        return bodyPrefab;
    }

    /// <summary>
    /// The coop body uses the networked mHeroBodyController type.
    /// </summary>
    public mHeroBodyController getCoopBodyPrefab() {
        return coopBodyPrefab;
    }

    public GameObject getUiPrefab() {
        return uiPrefab;
    }

}
