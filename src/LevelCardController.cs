/*
 * Fills one level card on the mission-select screen from a Level entry and the saved progress. It
 * shows the name and description, and locks the card when the player's overall stars fall short of
 * the level's requirement, unless everything has been unlocked. Otherwise it lights the stars
 * earned on that level. Clicking repeats the lock check with current totals and then reports how
 * many stars are missing, loads the level scene directly, or opens the detail panel through
 * MissionsSelectNavigator.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCardController : MonoBehaviour
{
    [SerializeField]
    private Text levelname;

    [SerializeField]
    private Text levelSubtext;

    [SerializeField]
    private GameObject allStars;

    [SerializeField]
    private GameObject activeStar1, activeStar2, activeStar3, inactiveStar1, inactiveStar2, inactiveStar3;

    [SerializeField]
    private Image cardImage;

    [SerializeField]
    private Image lockImage;

    [SerializeField]
    private Material lockedMaterial;

    private Level level;

    public void setup(Level settings)
    {
        levelname.text = settings.level.levelName;
        levelSubtext.text = settings.level.levelDescription;
        level = settings;

        int starsGainedFromLevel = LevelsProgressManager.getStarsAchieved(settings.level.buildIndex);
        int starsCollectedOverall = LevelsProgressManager.getAllStarsAchieved();

        if (settings.starsRequired > starsCollectedOverall && !LevelsProgressManager.unlockedAll())
        {
            lockCard();
        }
        else if(settings.level.singleStarLevel)
        {
            // setOneStarLayout leaves only the middle pair of stars, so activeStar2 alone shows
            // whether the level's single star was earned.
            setOneStarLayout();
            if (starsGainedFromLevel<1)
            {
                activeStar2.SetActive(false);
            }
        }
        else
        {
            // Active stars above the earned count are hidden from the top down; for example, 2
            // earned stars hide only activeStar3.
            if (starsGainedFromLevel < 3) activeStar3.SetActive(false);
            if (starsGainedFromLevel < 2) activeStar2.SetActive(false);
            if (starsGainedFromLevel < 1) activeStar1.SetActive(false);
        }

        if (level.level.doubleCard != null)
        {
            cardImage.sprite = level.level.doubleCard;
        }

        // With no stars collected at all, every card except the tutorial is made non-clickable,
        // including cards that were not locked.
        if (starsCollectedOverall == 0 && level.level.buildIndex!=Level.TUTORIAL)
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
    }

    private void setOneStarLayout()
    {
        inactiveStar1.SetActive(false);
        inactiveStar3.SetActive(false);
        activeStar1.SetActive(false);
        activeStar3.SetActive(false);
    }

    private void lockCard()
    {
        cardImage.material = lockedMaterial;
        lockImage.enabled = true;
        allStars.SetActive(false);
    }

    public void clicked()
    {
        int starsCollectedOverall = LevelsProgressManager.getAllStarsAchieved();

        if (level.starsRequired > starsCollectedOverall && !LevelsProgressManager.unlockedAll())
        {
            // The dialog gets the shortfall; for example, 12 required and 9 collected gives 3.
            MissionsSelectNavigator.instance.showMissionLocked(level.starsRequired-starsCollectedOverall);
        }
        else if (level.level.noDetailCard)
        {
            // buildIndex also serves as the scene index here, so the level loads without showing
            // the detail panel.
            MissionsSelectNavigator.instance.GoToMissionFinal(level.level.buildIndex);
        }
        else
        {
            MissionsSelectNavigator.instance.GoToMission(level.level.buildIndex);
        }
    }

}
