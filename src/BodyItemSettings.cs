/*
 * Catalogue of body items, loaded by path from Resources each time getSettings is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class BodyItemSettings : ScriptableObject {

    [SerializeField]
    private List<BodyItemStruct> bodyItems;

    public List<BodyItemStruct> getBodyItems() {
        return bodyItems;
    }

    public static BodyItemSettings getSettings() {
        return Resources.Load<BodyItemSettings>("Settings/Hero/Items/BodyItemsSettings");
    }

    /// <summary>
    /// Linear search by item id: the first match wins, and an unknown id returns null.
    /// </summary>
    public BodyItem getBodyItem(int id) {
        foreach (BodyItemStruct itemStruct in bodyItems) {
            if (itemStruct.bodyItem.getItemId() == id) {
                return itemStruct.bodyItem;
            }
        }
        return null;
    }

}
