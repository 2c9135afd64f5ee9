/*
 * Builds the co-op level list on Awake by cloning a template card once per configured level under
 * the template's parent, keeping layout. It then hides the template itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class mCoopLevelCardsController : MonoBehaviour {

    [SerializeField]
    private GameObject cardTemplate;

    private void Awake()
    {
        createCards();
    }


    private void createCards()
    {
        List<CoopLevel> levels = mCoopLevelsSettings.getSettings().getLevels();
        foreach(CoopLevel level in levels)
        {
            GameObject card = Instantiate(cardTemplate);
            card.transform.SetParent(cardTemplate.transform.parent, false);
            card.GetComponent<mCoopLevelCardController>().setup(level);
       }
        cardTemplate.SetActive(false);
    }



}
