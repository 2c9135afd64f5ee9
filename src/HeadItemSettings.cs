/*
 * Catalogue of head items, loaded by path from Resources each time getSettings is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeadItemSettings : ScriptableObject {

    [SerializeField]
    private List<HeadItemStruct> headItems;

    public List<HeadItemStruct> getHeadItems() {
        return headItems;
    }

    public static HeadItemSettings getSettings() {
        return Resources.Load<HeadItemSettings>("Settings/Hero/Items/HeadItemsSettings");
    }

    /// <summary>
    /// Linear search by item id: the first match wins, and an unknown id returns null.
    /// </summary>
    public HeadItem getHeadItem(int id) {
        foreach (HeadItemStruct itemStruct in headItems) {
            if (itemStruct.headItem.getItemId() == id) {
                return itemStruct.headItem;
            }
        }
        return null;
    }

}
