/*
 * One card in the co-op level list. setup fills the name and description and hides stars beyond
 * those earned on the level. It locks the card when total stars earned fall short of the level's
 * requirement, unless the unlockedall preference holds 111. clicked repeats the same test to show
 * either the locked notice or the level detail.
 */
using UnityEngine;
using UnityEngine.UI;
public class mCoopLevelCardController : MonoBehaviour {

    [SerializeField]
    private Text levelname;
    [SerializeField]
    private Text levelSubtext;
    [SerializeField]
    private GameObject allStars;
    [SerializeField]
    private GameObject star1;
    [SerializeField]
    private GameObject star2;
    [SerializeField]
    private GameObject star3;
    [SerializeField]
    private Image lockImage;
    [SerializeField]
    private Material grayScaleSHader;


    private CoopLevel level;

    public void setup(CoopLevel settings)
    {
        levelname.text = settings.level.levelName;
        levelSubtext.text = settings.level.levelDescription;
        level = settings;
        int stars = mCoopLevelsProgressManager.getStarsAchieved(settings.level.buildIndex);

        // Example: 1 star hides star3 and star2 and leaves star1 shown.
        if(stars <3)
        {
            star3.SetActive(false);
        }
        if (stars < 2)
        {
            star2.SetActive(false);
        }
        if (stars < 1)
        {
            star1.SetActive(false);
        }
        if (settings.starsRequired > mCoopLevelsProgressManager.getAllStarsAchieved() && PlayerPrefs.GetInt("unlockedall") != 111)
        {
            lockCard();
        }

    }


    private void lockCard()
    {
        lockImage.enabled = true;
        allStars.SetActive(false);
        GetComponent<Image>().material = grayScaleSHader;
    }

    public void clicked()
    {
        if (level.starsRequired > mCoopLevelsProgressManager.getAllStarsAchieved() && PlayerPrefs.GetInt("unlockedall") != 111)
        {
            // Passes the shortfall: requiring 12 with 9 earned shows 3.
            mLobbyNavigator.instance.showCoopLocked(level.starsRequired - mCoopLevelsProgressManager.getAllStarsAchieved());
        }
        else
        {
            mLobbyNavigator.instance.showCoopDetail(level.level.buildIndex);
        }
    }
}
