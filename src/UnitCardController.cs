/*
 * One card in the unit selection list, filled from a PlayerUnit or from the hero. Each card is
 * reparented beside the template it was copied from and takes the template's scale. Cards the
 * player can't pick get the low-money material and a disabled Toggle. setSelected reports the
 * choice to UnitSelectionController and mirrors the Toggle's state in the animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitCardController : MonoBehaviour {
	
	[SerializeField]
	private Text price;
	
	[SerializeField]
	private Image img;
	
	[SerializeField]
	private Text unitName;

	[SerializeField]
	private Color lowMoneyTeColor;

	[SerializeField]
	private Material lowMoneyShader;

    [SerializeField]
    private GameObject lockedText;

    [SerializeField]
    private GameObject lockedImage;

	private PlayerUnit unit;
	
	private bool isHero;


	public void setup (PlayerUnit unit, RectTransform template, bool locked) {
		this.isHero = false;
		RectTransform thisRect = gameObject.GetComponent<RectTransform>();
		// Passing false keeps local values rather than the world position, so the card lays out
		// like the template.
		thisRect.SetParent(template.parent, false);
		thisRect.localScale = template.localScale;
		
		price.text = "" + unit.Price;
		unitName.text = unit.UnitName;
		img.sprite = unit.Card;

        // A lock takes precedence over money: a locked card hides its price box instead of
        // recoloring the price.
        if (locked) {
            price.transform.parent.gameObject.SetActive(false);
            lockedText.SetActive(true);
            lockedImage.SetActive(true);
            img.material = lowMoneyShader;
            GetComponent<Toggle>().enabled = false;
        } else if (MoneyManager.instance.getMoney() < unit.Price) {
            img.material = lowMoneyShader;
            price.color = lowMoneyTeColor;
            GetComponent<Toggle>().enabled = false;
        }

        this.unit = unit;
	}
	
	public void setupHeroCard(RectTransform template, Hero hero) {
		this.isHero = true;
		RectTransform thisRect = gameObject.GetComponent<RectTransform>();
		thisRect.SetParent(template.parent, false);
		thisRect.localScale = template.localScale;
		
		price.text = "" + hero.getBluePrice();
		unitName.text = "Hero";
		img.sprite = hero.getHeroType().getSelectionImage();
		
		if (MoneyManager.instance.getMoney() < hero.getBluePrice()) {
			img.material = lowMoneyShader;
			price.color = lowMoneyTeColor;
			GetComponent<Toggle>().enabled = false;
		}
	}
	
	public void setSelected() {
		if (!isHero) {
			UnitSelectionController.instance.unitSelected(unit);
		} else {
			// Hero cards keep unit as null, so the selection passes no unit and sets the hero flag
			// instead.
			UnitSelectionController.instance.unitSelected(null, true);
		}
		GetComponent<Animator>().SetBool("selected", GetComponent<Toggle>().isOn);
	}
}
