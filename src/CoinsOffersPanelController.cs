/*
 * While enabled, this re-checks every video button below it (including inactive ones) about once a
 * second. It then shows the wild card only when an odd number of the other coin cards is active in
 * the hierarchy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinsOffersPanelController : MonoBehaviour
{

    [SerializeField]
    private GameObject[] coinsCards;

    [SerializeField]
    private GameObject wildCard;

    void OnEnable()
    {
        StartCoroutine(checkingRoutine());
    }

    private IEnumerator checkingRoutine()
    {
        while (true)
        {
            foreach (VideoButtonController video in GetComponentsInChildren<VideoButtonController>(true)) video.checkAvailability();
            setEnabled();
            yield return new WaitForSeconds(1.02f);
        }
    }

    private void setEnabled()
    {
        int offersNumber = 0;
        foreach (GameObject card in coinsCards)
        {
            if (card.activeInHierarchy && card != wildCard)
            {
                offersNumber++;
            }
        }
        // For example, three active cards besides the wild card give 3 % 2 == 1, so the wild card
        // is shown; two active cards give 0 and hide it.
        wildCard.SetActive(offersNumber%2==1);
    }


}
