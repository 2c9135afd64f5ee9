/*
 * Shows a buy prompt with an item name and price, and keeps one callback that each initialise
 * replaces. yes hides the dialog and runs the callback; no only hides it. A null callback makes
 * yes throw after hiding.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemPurchaseConfirmationController : MonoBehaviour
{
    [SerializeField] private Text message;
    [SerializeField] private Text priceText;


    private Action purchaseCallback;

    public void initialise(string itemName, int price, Action purchaseCallback)
    {
        gameObject.SetActive(true);
        this.purchaseCallback = purchaseCallback;
        message.text = "Do you want to buy " + itemName + "?";
        priceText.text = string.Empty + price;
    }

    public void yes()
    {
        gameObject.SetActive(false);
        // The dialog is hidden before the call, so the callback may reopen it with a new item.
        purchaseCallback();
    }

    public void no()
    {
        gameObject.SetActive(false);
    }
}
