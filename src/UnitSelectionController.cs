/*
 * Builds the unit cards from the unit settings at start and records which unit the player picks.
 * The cards are copies of a template card, and the hero card is placed among them by price. The
 * first pick shows the clone button, and selectionConfirmed hands the pick to the game controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitSelectionController : MonoBehaviour {

	public static UnitSelectionController instance;

	[SerializeField]
	private GameObject cloneButton;

	[SerializeField]
	private GameObject unitGroup;
	
	[SerializeField]
	private GameObject unitCard;
	
	[SerializeField]
	private Text headerText;
	
	private int selectedUnit;
	
	private bool readyToClone = false;

	void Awake() {
		// Set in Awake so that cards can call back through instance from their setSelected.
		instance = this;
	}
	
	void Start () {
		initialization();
	}

	private void initialization() {
		readyToClone = false;
		createUnitCards();
	}
	
	private void createUnitCards() {
		bool heroUnlocked = Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked();
		int heroPrice = heroUnlocked 
			? Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getBluePrice()
			: 0;
		foreach (Unit unit in UnitsSettings.getSettings().getUnits()) {
			// heroUnlocked also means the hero card is still to be placed. With unit prices of 50,
			// 100 and 200 and a hero price of 120, the cards come out as 50, 100, hero, 200.
			if (heroUnlocked && unit.unit.Price >= heroPrice) {
				heroUnlocked = false;
				GameObject hero = Instantiate(unitCard);
				hero.GetComponent<UnitCardController>().setupHeroCard(
					unitCard.GetComponent<RectTransform>(), 
                    Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero());
			}

			GameObject card = Instantiate(unitCard);
			card.GetComponent<UnitCardController>().setup(
				unit.unit, 
				unitCard.GetComponent<RectTransform>(),
				!Singleton<mUserProgressManager>.Instance.isUnitUnlocked(unit.unit.UnitId));
		}
		
		// No unit costs as much as the hero, so the hero card goes last.
		if (heroUnlocked) {
			GameObject hero = Instantiate(unitCard);
			hero.GetComponent<UnitCardController>().setupHeroCard(
				unitCard.GetComponent<RectTransform>(), 
				Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero());
		}
		
		// The template is hidden last, so only the copies remain visible.
		unitCard.SetActive(false);
	}
	
	public void unitSelected(PlayerUnit unit, bool hero = false) {
		if (hero) {
			// The hero has no PlayerUnit, so this fixed id is what selectionConfirmed passes on
			// for it.
			selectedUnit = 69;
			headerText.text = "hero";
		} else {
			this.selectedUnit = unit.UnitId;
			headerText.text = unit.UnitName;
		}
		
		if (!readyToClone) {
			setReadyToClone(true);
		}
	}

	private void setReadyToClone(bool ready) {
		this.readyToClone = ready;
		// This only ever shows the button; nothing here hides it again.
		if (ready) {
            cloneButton.SetActive(true);
        }
	}

    public void selectionConfirmed() {
        GetComponent<Animator>().SetTrigger("out");
        newGameController.instance.unitSelected (selectedUnit);
    }
}
