/*
 * Runs one unit card in the shop. initialise fills in the name, price, owned state and a preview
 * copy, and a click opens the unit detail. A global purchase callback, subscribed while the card
 * is enabled, refreshes the owned state when this unit is bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCloneCardController : MonoBehaviour
{
    [SerializeField] private Text unitName;
    [SerializeField] private Text price;
    [SerializeField] private GameObject unlockedText;
    [SerializeField] private GameObject priceText;
    [SerializeField] private RectTransform previewContainer;

    private PlayerUnit unit;

    public void initialise(PlayerUnit unit)
    {
        unitName.text = unit.UnitName;
        price.text = string.Empty + unit.ShopPrice;
        // The unit must be stored before setBoughtStatus runs, because that method reads the
        // unit's id.
        this.unit = unit;
        
        setBoughtStatus();
        
        GameObject preview = Instantiate(unit.UIPreview);
        // Passing false keeps the preview's local layout relative to the container instead of its
        // world position.
        preview.GetComponent<RectTransform>().SetParent(previewContainer, false);


    }

    private void setBoughtStatus()
    {
        if (Singleton<mUserProgressManager>.Instance.isUnitUnlocked(unit.UnitId))
        {
            unlockedText.SetActive(true);
            priceText.SetActive(false);
        }
        else
        {
            unlockedText.SetActive(false);
            priceText.SetActive(true);
        }
    }

    public void clicked()
    {
        ShopNavigator.instance.showUnitDetail(unit);
    }

    private void onUnitPurchased(int id, int price)
    {
        // Instantiate runs OnEnable before initialise, so a purchase event can arrive before any
        // unit is set.
        if (unit == null) return;


        if (id == unit.UnitId)
        {
            setBoughtStatus();
        }
    }

    private void OnEnable()
    {
        Singleton<GlobalCallbacksManager>.Instance.onUnitPurchased += onUnitPurchased;
    }

    private void OnDisable()
    {
        Singleton<GlobalCallbacksManager>.Instance.onUnitPurchased -= onUnitPurchased;
    }
}
