/*
 * Runs a paged sequence of tip cards, started by showTips, which instantiates the CardTips prefab
 * from Resources and initialises it with card prefabs and a finish callback. currentCard picks the
 * prefab shown under currentCardParent, while a second copy under animCardParent holds the card
 * that the Animator triggers "next", "last" and "out" move. One dot per card shows the index by
 * colour. Going back is split between lastCard, which moves the index and the animated copy, and
 * lastCardFinal, which swaps the current card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardTipsController : MonoBehaviour
{
    [SerializeField]
    private RectTransform currentCardParent;
    [SerializeField]
    private RectTransform animCardParent;

    [SerializeField]
    private Button leftButton;
    [SerializeField]
    private Button rightButton;

    private List<GameObject> dots = new List<GameObject>();
    [SerializeField]
    private GameObject dotTemplate;

    [SerializeField]
    private Color selectedDotColor;
    [SerializeField]
    private Color notSelectedDotColor;

    private CardTipController[] cardPrefabs;
    private CardTipController currentCardController;

    private int currentCard = 0;
    private CardTipController animCardController;

    private System.Action onFinished;

    /// <summary>
    /// Needs at least one prefab, since card 0 is spawned at once.
    /// </summary>
    private void initialise(CardTipController[] cardPrefabs, System.Action onFinished)
    {
        this.cardPrefabs = cardPrefabs;
        this.onFinished = onFinished;
        spawnDots(cardPrefabs.Length);
        setButtons();
        setDotsColor();
        currentCardController = cardPrefabs[currentCard].spawnCard(currentCardParent);
    }

    private void spawnDots(int count)
    {
        for(int i = 0; i < count; i++)
            {
            // Each dot is a clone placed beside the template under its parent. The template is
            // then hidden.
            dots.Add(Instantiate(dotTemplate, dotTemplate.transform.parent));
        }
        dotTemplate.SetActive(false);
    }

    private void setButtons()
    {
        // Disabled on card 0, which keeps lastCard from pushing the index below zero.
        leftButton.interactable = (currentCard != 0);
    }

    private void setDotsColor()
    {
        int index = 0;
        foreach(GameObject dot in dots)
            {
            if(index == currentCard)
            {
                dot.GetComponent<Image>().color = selectedDotColor;
            }
            else
            {
                dot.GetComponent<Image>().color = notSelectedDotColor;
            }
            index++;
        }
    }

    public void nextCard()
    {
        currentCard++;

        // Stepping past the end, for example to index 3 of 3 cards, copies only card 2 to the
        // animation parent and plays "out". The current card stays as it is.
        if(currentCard >= cardPrefabs.Length)
        {
            if(animCardController != null)
            {
                animCardController.destroyCard();
            }
            animCardController = cardPrefabs[currentCard - 1].spawnCard(animCardParent);
            GetComponent<Animator>().SetTrigger("out");
        }
        else
        {
            GetComponent<Animator>().SetTrigger("next");
            setButtons();
            setDotsColor();
            currentCardController.destroyCard();
            currentCardController = cardPrefabs[currentCard].spawnCard(currentCardParent);
            if (animCardController != null)
            {
                animCardController.destroyCard();
            }
            // The card just left, at currentCard - 1, is copied under the animation parent.
            animCardController = cardPrefabs[currentCard - 1].spawnCard(animCardParent);
        }
    }

    public void lastCard()
    {
        currentCard--;
        GetComponent<Animator>().SetTrigger("last");
        setButtons();
        setDotsColor();
        if (animCardController != null)
        {
            animCardController.destroyCard();
        }
        animCardController = cardPrefabs[currentCard].spawnCard(animCardParent);
    }

    public void lastCardFinal()
    {
        currentCardController.destroyCard();
        currentCardController = cardPrefabs[currentCard].spawnCard(currentCardParent);
    }

    public void finishTips()
    {
        if(onFinished != null)
        {
            onFinished();
        }
        // The callback runs at once, but the object itself is destroyed 1.6 seconds later.
        Invoker.InvokeDelayed(() => { Destroy(gameObject); }, 1.6f);
    }

    public static void showTips(CardTipController[] cardPrefabs, System.Action onFinished)
    {
        GameObject obj = Instantiate(Resources.Load<GameObject>("prefabs/ui/CardTips"));
        CardTipsController controller = obj.GetComponent<CardTipsController>();
        controller.initialise(cardPrefabs, onFinished);
    }

}
