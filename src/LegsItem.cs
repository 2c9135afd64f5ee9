/*
 * Legs slot item that reports its type as "legs" and carries only the sprite drawn for the legs.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Legs item", menuName = "Hero/Items/Legs")]
public class LegsItem : Item {

    [Header("Legs properties:")]
    [SerializeField]
    private Sprite legSprite;

    public override string getType() {
        return "legs";
    }

    public Sprite getLegSprite() {
        return legSprite;
    }

}
