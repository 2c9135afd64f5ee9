/*
 * Fills the mission detail panel for one level: star images, coins still to be earned, the best
 * clone count, name, copy text, picture and goal. The level settings come from lvlId, while saved
 * progress comes from MissionsSelectNavigator.instance.currentLevel. init locks the scene's back
 * button so Escape closes only this panel, and hideDetail releases the lock and deactivates the
 * panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelDetailController : MonoBehaviour
{
    [SerializeField]
    private Image panelImage;

    [SerializeField]
    private Text unCollectedCoins;

    [SerializeField]
    private Image[] stars;

    [SerializeField]
    private Text clonesUsed;

    [SerializeField]
    private Text levelName;

    [SerializeField]
    private Text levelDescription;

    [SerializeField]
    private Text goal;

    LevelSettings level;

    public void init(int lvlId)
    {
        SceneNavigator.Instance.setBackButtonLocked(true);
        this.level = LevelsSettings.getSettings().getLevel(lvlId);
        // Progress is read for currentLevel, which GoToMission sets just before calling init, so
        // both ids match on that path.
        int starsEarned = LevelsProgressManager.getStarsAchieved(MissionsSelectNavigator.instance.currentLevel);
        int uncollectedCoins = LevelsProgressManager.getUncollectedCoins(MissionsSelectNavigator.instance.currentLevel);

        if (level.singleStarLevel)
        {
            // For a single-star level, the outer two star slots are hidden through their parents,
            // and a won star means no coins are left to earn.
            stars[0].gameObject.transform.parent.gameObject.SetActive(false);
            stars[2].gameObject.transform.parent.gameObject.SetActive(false);
            if (starsEarned > 0)
            {
                stars[1].enabled = true;
                uncollectedCoins = 0;
            }
            else
                stars[1].enabled = false;
        }
        else
        {
            stars[0].gameObject.transform.parent.gameObject.SetActive(true);
            stars[2].gameObject.transform.parent.gameObject.SetActive(true);
            // The first starsEarned images are lit; for example, 2 earned lights stars[0] and
            // stars[1] and leaves stars[2] off.
            foreach (Image star in stars)
            {
                if (starsEarned > 0)
                {
                    star.enabled = true;
                    starsEarned--;
                }
                else
                    star.enabled = false;
            }
        }

        unCollectedCoins.text = "" + uncollectedCoins;
        

        // A saved record of 0 means no completion is stored, and it is shown as a slash.
        if (LevelsProgressManager.getClonesRecord(MissionsSelectNavigator.instance.currentLevel) != 0)
        {
            clonesUsed.text = "" + LevelsProgressManager.getClonesRecord(MissionsSelectNavigator.instance.currentLevel);
        }
        else
        {
            clonesUsed.text = "/";
        }

        levelName.text = this.level.levelName;

        levelDescription.text = this.level.levelCopywriting;

        panelImage.sprite = this.level.levelCardSprite;

        if (this.level.levelGoal.Length > 0)
        {
            goal.text = this.level.levelGoal;
        }
        else
        {
            // An empty custom goal falls back to a text chosen by the level type; any type not
            // listed throws.
            switch (this.level.type)
            {
                case LevelSettings.LevelType.DEATHMATCH:
                    goal.text = "Eliminate all of the enemy clones";
                    break;
                case LevelSettings.LevelType.DEFEND_MACHINE:
                    goal.text = "Defend the cloning machine for specific time";
                    break;
                case LevelSettings.LevelType.DESTROY_MACHINE:
                    goal.text = "Destroy the enemy cloning machine";
                    break;
                case LevelSettings.LevelType.BOSS_FIGHT:
                    goal.text = "Defeat the boss";
                    break;
                default:
                    throw new Exception("neznamej goal :{");
            }
        }

    }

    /// <summary>
    /// Because LateUpdate runs after every Update, SceneNavigator.Update has already seen this
    /// Escape while the lock was still set. That press therefore closes the panel without also
    /// leaving the scene.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) hideDetail();
    }

    public void hideDetail()
    {
        SceneNavigator.Instance.setBackButtonLocked(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Formats seconds as whole minutes and a two-digit second count; for example, 125 gives 2:05.
    /// </summary>
    private string getTimeFormat(int seconds)
    {
        string minutes = "" + seconds / 60;
        string seconds_string = "" + seconds % 60;
        while (seconds_string.Length < 2) seconds_string = "0" + seconds_string;

        return (minutes + ":" + seconds_string);
    }
}
