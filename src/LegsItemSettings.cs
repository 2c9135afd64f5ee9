/*
 * Catalogue of legs items, loaded by path from Resources each time getSettings is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class LegsItemSettings : ScriptableObject {

    [SerializeField]
    private List<LegsItemStruct> legsItems;

    public List<LegsItemStruct> getLegsItems() {
        return legsItems;
    }

    public static LegsItemSettings getSettings() {
        return Resources.Load<LegsItemSettings>("Settings/Hero/Items/LegsItemsSettings");
    }

    /// <summary>
    /// Linear search by item id: the first match wins, and an unknown id returns null.
    /// </summary>
    public LegsItem getLegsItem(int id) {
        foreach (LegsItemStruct itemStruct in legsItems) {
            if (itemStruct.legsItem.getItemId() == id) {
                return itemStruct.legsItem;
            }
        }
        return null;
    }

}
