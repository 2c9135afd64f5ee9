/*
 * Builds the mission-select card list once in Awake by cloning a card template for each configured
 * level, in list order. Levels with a doubleCard sprite use the wide template and are followed by
 * a copy of emptyCard; after cloning, all three templates are hidden.
 */
using UnityEngine;

public class LevelCardsController : MonoBehaviour
{

    [SerializeField]
    private GameObject cardTemplate;

    [SerializeField]
    private GameObject doubleCardTemplate;

    [SerializeField]
    private GameObject emptyCard;

    void Awake()
    {
        createCards();
    }

    private void createCards()
    {
        foreach (Level level in LevelsSettings.getSettings().getLevels())
        {
            if (level.level.doubleCard != null)
            {
                createDoubleCard(level);
            }

            else
            {
                createMissionCard(level);
            }
        }

        // Templates are hidden only after cloning, because clones copy the template's active state
        // and would otherwise start hidden.
        cardTemplate.SetActive(false);
        doubleCardTemplate.SetActive(false);
        emptyCard.SetActive(false);
    }

    private void createMissionCard(Level level)
    {
        GameObject card = Instantiate(cardTemplate);
        card.transform.SetParent(cardTemplate.transform.parent, false);

        card.GetComponent<LevelCardController>().setup(level);
    }

    private void createDoubleCard(Level level)
    {
        GameObject card = Instantiate(doubleCardTemplate);
        card.transform.SetParent(doubleCardTemplate.transform.parent, false);

        card.GetComponent<LevelCardController>().setup(level);

        // Each double card gets its own placeholder copy under emptyCard's parent.
        Instantiate(emptyCard, emptyCard.transform.parent);
    }

}
