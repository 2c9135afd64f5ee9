/*
 * Renders one hero item on a card: its picture, a rarity frame, a locked, price or owned state,
 * and a raised position when the hero has the item equipped. showItem does all of this in one pass
 * and can be called again on the same card. A coroutine reveals the price once its text is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HeroItemCardController : MonoBehaviour
{
    [SerializeField] private Sprite commonSprite;
    [SerializeField] private Sprite rareSprite;
    [SerializeField] private Sprite epicSprite;

    [SerializeField] private Image image;
    [SerializeField] private Image rarityImage;

    [SerializeField] private GameObject locked;
    [SerializeField] private GameObject price;
    [SerializeField] private Text priceText;

    [SerializeField] private RectTransform cardTransform;

    public void showItem(Item item)
    {
        image.sprite = item.getOutgameSprite();
        
        // Only the three listed rarities change the frame; any other value leaves the sprite
        // already on the card.
        switch (item.getRarity())
        {
            case ItemRarity.COMMON:
                rarityImage.sprite = commonSprite;
                break;
            case ItemRarity.RARE:
                rarityImage.sprite = rareSprite;
                break;
            case ItemRarity.EPIC:
                rarityImage.sprite = epicSprite;
                break;
        }


        // Cards built without the locked or price objects skip the purchase state entirely.
        if (locked != null && price != null)
        {
            if (!item.isDiscovered())
            {
                locked.SetActive(true);
                price.SetActive(false);
            }
            else if (!item.isUnlocked())
            {
                locked.SetActive(false);
                priceText.text = string.Empty + item.getYellowCoinPrice();

                StartCoroutine(resizePriceRoutine());
            }
            else
            {
                locked.SetActive(false);
                price.SetActive(false);
            }
        }

        bool equipped = Singleton<mUserProgressManager>.Instance.getHeroProgress().isItemEquipped(item);
        if (cardTransform != null)
        {
            // An equipped item's card sits 15 units higher, and an unequipped one is reset to y 0,
            // so showing another item clears an earlier lift.
            cardTransform.anchoredPosition = new Vector2(0,equipped ? 15 : 0);
        }
    }

    /// <summary>
    /// Ends with the price shown after two frame waits. Re-enabling a UI object makes Unity UI mark
    /// its layout for rebuild, so the price box is laid out again around the new text.
    /// </summary>
    private IEnumerator resizePriceRoutine()
    {
        price.SetActive(true);
        yield return null;
        price.SetActive(false);
        yield return null;
        price.SetActive(true);
    }
}
