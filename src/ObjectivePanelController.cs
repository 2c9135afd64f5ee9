/*
 * On start, fills the objective text from the current level's settings and turns on one icon that
 * matches the level type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanelController : MonoBehaviour
{
    [SerializeField]
    private Text objectiveText;
    [SerializeField]
    private GameObject fredericoImage;
    [SerializeField]
    private GameObject enemiesImage;
    [SerializeField]
    private GameObject stopWatchImage;
    [SerializeField]
    private GameObject cloningMachineImage;
    [SerializeField]
    private GameObject heroImage;

    void Start()
    {
        // A custom goal string longer than one character is used instead of the per-type text. A
        // goal of length 0 or 1 falls through to the switch.
        if (LevelsSettings.getCurrentLevelSettings().levelGoal.Length > 1)
        {
            objectiveText.text = LevelsSettings.getCurrentLevelSettings().levelGoal;
        }
        else
        {
            switch (LevelsSettings.getCurrentLevelSettings().type)
            {
                case LevelSettings.LevelType.DEATHMATCH:
                    objectiveText.text = "Kill all the enemy clones!";
                    break;
                case LevelSettings.LevelType.DESTROY_MACHINE:
                    objectiveText.text = "Destroy the enemy cloning machine!";
                    break;
                case LevelSettings.LevelType.DEFEND_MACHINE:
                    objectiveText.text = "Defend the cloning machine!";
                    break;
                case LevelSettings.LevelType.BOSS_FIGHT:
                    objectiveText.text = "Defeat the boss!";
                    break;
                case LevelSettings.LevelType.HERO_RESCUE:
                    objectiveText.text = "Rescue the hero!";
                    break;
                // An unknown level type sets placeholder text and then throws, so Start stops
                // before any icon is enabled.
                default:
                    objectiveText.text = "Default text";
                    throw new System.Exception("Undefined objective");
            }
        }

        // The icon depends only on the level type, even when custom goal text was used. An
        // unlisted type enables no icon here.
        switch (LevelsSettings.getCurrentLevelSettings().type)
        {
            case LevelSettings.LevelType.DEATHMATCH:
                enemiesImage.SetActive(true);
                break;
            case LevelSettings.LevelType.DESTROY_MACHINE:
                cloningMachineImage.SetActive(true);
                break;
            case LevelSettings.LevelType.DEFEND_MACHINE:
                // Defending the machine shows the stopwatch icon, not the cloning-machine icon.
                stopWatchImage.SetActive(true);
                break;
            case LevelSettings.LevelType.BOSS_FIGHT:
                // Boss fights use fredericoImage.
                fredericoImage.SetActive(true);
                break;
            case LevelSettings.LevelType.HERO_RESCUE:
                heroImage.SetActive(true);
                break;
        }
    }
}
