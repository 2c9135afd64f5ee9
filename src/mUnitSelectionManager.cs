/*
 * Runs unit selection before a co-op round. It builds a card for each configured unit and places
 * the hero card, when the hero is unlocked, before the first unit that costs at least as much as
 * the hero. The clone button appears on the first selection. Confirming sends the chosen id and
 * the host flag to the other player and shows the waiting state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class mUnitSelectionManager : MonoBehaviour
{
    public static mUnitSelectionManager instance;

    [SerializeField]
    private GameObject cloneButton;
    [SerializeField]
    private GameObject unitGroup;
    [SerializeField]
    private GameObject unitCard;
    [SerializeField]
    private Text headerText;

    /// <summary>
    /// Holds the chosen unit's id, or a fixed value for the hero, to be sent on confirmation.
    /// </summary>
    private int selectedUnit;
    private bool readyToClone;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        initialization();
    }

    private void initialization()
    {
        readyToClone = false;
        createUnitCards();
    }

    private void createUnitCards()
    {
        bool heroUnlocked = Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked();
        // The price is only read when the hero is unlocked. Otherwise it is unused.
        int heroprice = heroUnlocked ? Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getBluePrice() : 0;
        foreach (CoopUnit unt in mCoopUnitsSettings.getSettings().getUnits())
        {
            if (heroUnlocked)
            {
                // Cards follow the order in the settings. For example, with prices 100, 200 and
                // 300 and a hero price of 250, the hero card comes between the 200 and 300 cards.
                if (unt.unit.Price >= heroprice)
                {
                    // Clearing the flag means the hero card is placed only once.
                    heroUnlocked = false;
                    GameObject heroObj = Instantiate<GameObject>(unitCard);
                    heroObj.GetComponent<mUnitCardManager>().setupHeroCard(unitCard.GetComponent<RectTransform>(), Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero());
                }
            }
            GameObject obj = Instantiate<GameObject>(unitCard);
            obj.GetComponent<mUnitCardManager>().setup(unt.unit, unitCard.GetComponent<RectTransform>(), !Singleton<mUserProgressManager>.Instance.isUnitUnlocked(unt.unit.UnitId));
        }

        if (heroUnlocked)
        {
            //then hero has the greatest value
            GameObject heroObj = Instantiate<GameObject>(unitCard);
            heroObj.GetComponent<mUnitCardManager>().setupHeroCard(unitCard.GetComponent<RectTransform>(), Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero());
        }

        // The template is hidden after the copies are made so that it does not show as an extra
        // card.
        unitCard.SetActive(false);
    }

    public void unitSelected(mPlayerUnit unit, bool hero = false)
    {
        if (hero == true)
        {
            // A hero choice sends this fixed id instead of a unit's id.
            selectedUnit = 69;
            headerText.text = "hero";
        }
        else
        {
            selectedUnit = unit.UnitId;
            headerText.text = unit.UnitName;
        }
        // Only the first selection shows the clone button. Later selections just change the choice
        // and the header.
        if (!readyToClone)
        {
            setReadyToClone(true);
        }
    }

    private void setReadyToClone(bool ready)
    {
        readyToClone = ready;
        if (ready)
        {
            cloneButton.SetActive(true);
        }
        else
        {
            throw new NotImplementedException("Not implemented");
        }
    }

    public void selectionConfirmed()
    {
        GetComponent<Animator>().SetTrigger("out");
        mUiManager.instance.showWaitingForOtherPlayerSelection();
        // Tells the other player which unit was chosen and whether this side is the host.
        mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSelected(selectedUnit, ConnectionController.getInstance().isHost()), true);
    }
}
