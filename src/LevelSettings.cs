/*
 * Asset describing one single-player level: its build index, which LevelsSettings uses to match
 * levels, its card and detail texts and art, its type and goal, clone counts per star rating,
 * rewards per star and tips.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Singleplayer/Level")]
public class LevelSettings : ScriptableObject
{
    public int buildIndex;
    public string levelName;
    public string levelDescription;
    public string levelCopywriting;
    public string levelGoal;
    public LevelType type;
    public Sprite levelCardSprite;
    public Sprite doubleCard;
    public bool noDetailCard;
    public bool noPreviewOrCinematics;
    public bool hasCinematics;
    public bool singleStarLevel;

    public int threeStarsCloneCount;
    public int twoStarsCloneCount;
    public int oneStarCloneCount;

    public int threeStarsReward;
    public int twoStarsReward;
    public int oneStarReward;

    public string[] levelTips;

    public enum LevelType { DEATHMATCH, DESTROY_MACHINE, DEFEND_MACHINE, BOSS_FIGHT, HERO_RESCUE, DESTROY_ALL }
}
