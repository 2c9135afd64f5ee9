/*
 * Head slot item that reports its type as "head" and carries the prefab of the head controller.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Head item", menuName = "Hero/Items/Head")]
public class HeadItem : Item {

    [SerializeField]
    [Header("Head properties:")]
    private HeroHeadController headPrefab;

    public override string getType() {
        return "head";
    }

    public HeroHeadController getHeadPrefab() {
        return headPrefab;
    }

}
