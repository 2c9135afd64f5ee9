/*
 * Item picker for one equipment slot. showSelection clones the hidden template card for each item
 * and stores the callback. The selection resolves once: itemSelected passes the chosen item, and
 * hideSelection passes null if nothing was chosen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class HeroItemSelectionController : MonoBehaviour {


    [SerializeField]
    private HeroItemSelectionCardController cardTemplate;
    [SerializeField]
    private HeroItemDetailController itemDetail;
    private List<HeroItemSelectionCardController> spawnedCards;
    private System.Action<Item> selectionCallback;

    public void showSelection (List<Item> items, System.Action<Item> selectionCallback, Item currentlySelectedItem)
    {
        this.selectionCallback = selectionCallback;
        gameObject.SetActive(true);
        cardTemplate.gameObject.SetActive(false);
        // A new list is created on each call; cards from an earlier selection are destroyed only
        // through hideSelection.
        spawnedCards = new List<HeroItemSelectionCardController>();

        foreach(Item item in items)
        {
            spawnCard(item, currentlySelectedItem);
        }
    }

    public void itemSelected (Item item)
    {
        selectionCallback(item);
        // The callback is cleared before hideSelection so it is not called a second time with
        // null.
        selectionCallback = null;
        hideSelection();
    }

    public void hideSelection ()
    {
        foreach(HeroItemSelectionCardController card in spawnedCards)
        {
            Destroy(card.gameObject);
        }
        itemDetail.hideDetail();
        gameObject.SetActive(false);

        if(selectionCallback != null)
        {
            selectionCallback(null);
        }
        selectionCallback = null;
    }

    private void spawnCard (Item item, Item currentlySelectedItem)
    {
        HeroItemSelectionCardController card = Instantiate(cardTemplate.gameObject, cardTemplate.transform.parent).GetComponent<HeroItemSelectionCardController>();
        card.gameObject.SetActive(true);
        card.initialise(item);
        spawnedCards.Add(card);
        // The currently selected item must be non-null. Its card is clicked automatically, which
        // opens the detail panel for the equipped item.
        if(item.getItemId() == currentlySelectedItem.getItemId())
        {
            card.clicked();
        }
    }
}
