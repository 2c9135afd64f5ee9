/*
 * Builds one card per configured unit by cloning a template under the same parent, then hides the
 * template; hiding comes last because clones copy its active state.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class ShopCloneCardsController : MonoBehaviour
{
    [SerializeField] private GameObject templateCard;
	
    
    // Use this for initialization
	void Start () {
        foreach (Unit unit in UnitsSettings.getSettings().getUnits())
        {
            GameObject card = Instantiate(templateCard, templateCard.transform.parent);
            card.GetComponent<ShopCloneCardController>().initialise(unit.unit);
        }
		
        templateCard.SetActive(false);
	}
}
