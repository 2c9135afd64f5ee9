/*
 * One card in the item selection list. It shows the item's card and name. A click opens the detail
 * panel for a discovered item, or shows the item's discovery message as a toast.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeroItemSelectionCardController : MonoBehaviour {

    private Item item;
    [SerializeField]
    private Text text;
    [SerializeField]
    private HeroItemDetailController itemDetail;
    
    public void initialise (Item item)
    {
        GetComponent<HeroItemCardController>().showItem(item);
        text.text = item.getName();
        this.item = item;
    }

    public void clicked ()
    {
        if(item.isDiscovered())
        {
            // The panel is deactivated first; showDetail activates it again for this item. The
            // callback redraws this card after a purchase.
            itemDetail.gameObject.SetActive(false);
            itemDetail.showDetail(item, ()=> {
                initialise(item);
            });
        }
        else
        {
            ToastMessageManager.showMessage(item.getDiscoveryMessage());
        }
    }
}
