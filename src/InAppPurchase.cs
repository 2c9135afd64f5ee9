/*
 * Binds a button to one store product id: it shows the price text IAPManager returns at start and
 * starts that product's purchase on click.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class InAppPurchase : MonoBehaviour
{
    public string productId;
    public UnityEngine.UI.Text priceTxt;

    public void Start()
    {
        priceTxt.text = Singleton<IAPManager>.Instance.getItemPrice(productId);
    }

    public void clicked()
    {
        Singleton<IAPManager>.Instance.startPurchase(productId);
    }
}
