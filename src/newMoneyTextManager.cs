/*
 * Shows a money amount as plain text. Other code reaches it through a static instance that is set
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class newMoneyTextManager : MonoBehaviour {

    public static newMoneyTextManager instance;

    private Text text;

    private void Awake()
    {
        instance = this; 
        text = GetComponent<Text>();
    }

    public void setMoney(int amount)
    {
        // Overwrites the text with the amount as a plain number.
        text.text = "" + amount;
    }

}
