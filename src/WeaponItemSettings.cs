/*
 * Catalogue of weapon items, loaded by path from Resources each time getSettings is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponItemSettings : ScriptableObject {

    [SerializeField]
    private List<WeaponItemStruct> weaponItems;

    public List<WeaponItemStruct> getWeaponItems() {
        return weaponItems;
    }

    public static WeaponItemSettings getSettings() {
        return Resources.Load<WeaponItemSettings>("Settings/Hero/Items/WeaponItemsSettings");
    }

    /// <summary>
    /// Linear search by item id: the first matching entry wins, and an unknown id returns null.
    /// </summary>
    public WeaponItem getWeaponItem(int id) {
        foreach (WeaponItemStruct itemStruct in weaponItems) {
            if (itemStruct.weaponItem.getItemId() == id) {
                return itemStruct.weaponItem;
            }
        }
        return null;
    }

}
