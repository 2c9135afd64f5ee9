/*
 * Clones its own GameObject as a card under a given UI parent, renames the clone, and destroys a
 * card on request.
 */
using UnityEngine;

public class CardTipController : MonoBehaviour
{
    public CardTipController spawnCard(RectTransform parent)
    {
        CardTipController card = Instantiate<GameObject>(gameObject, parent, false).GetComponent<CardTipController>();
        card.gameObject.name = "Image";
        return card;
    }

    public void destroyCard()
    {
        Destroy(gameObject);
    }
}
