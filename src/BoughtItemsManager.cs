using UnityEngine;

public class BoughtItemsManager {

    /*
     *    Invoke this when a new inventory item is bought
     *    Id of the item must be unique, or at least unique in the type
     */
   
    public static void ItemBought(int itemId, string type)
    {
       
        int[] newArray = new int[0];  //fresh empty array

        if(PlayerPrefsArray.GetIntArray(type) == null)
        {
            PlayerPrefsArray.SetIntArray(type, newArray); //fill it now
        }

        newArray = PlayerPrefsArray.GetIntArray(type);
        int[] oldArray = newArray;
        newArray = new int[oldArray.Length + 1];
        int counter = 0;
        foreach (int value in oldArray)
        {
            newArray[counter] = value;
            counter++;
        }
        newArray[newArray.Length - 1] = itemId;
        PlayerPrefsArray.SetIntArray(type, newArray);

    }

    /* 
     * Invoke this when you need all owned units (Menu basically)
     */
    public static int[] GetUnitsOwned(string type)
    {
        return PlayerPrefsArray.GetIntArray(type);
    }

    /*
     * Invoke when you want to know if item is bought
     * Simply checks if this item is stored in PlayerPrefsArray<type> as integer
     */
    public static bool isBought( int id, string type)
    {

        if (id == 1 && type.Contains("UNIT"))
        {
            return true;
            //base unit is always bought
        }
        if (PlayerPrefsArray.GetIntArray(type) == null)
        {
            return false;
            //no value under such type was initiated, we have empty inventory
        }

        foreach (int itemId in PlayerPrefsArray.GetIntArray(type))
        {
            if (itemId == id)
            {
                return true;
            }
        }
        return false;
    }
}
