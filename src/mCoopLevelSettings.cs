/*
 * Asset describing one co-op level: its build index, which mCoopLevelsSettings uses to match
 * levels, its texts and type, clone counts per star rating, and rewards.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Coop/Level")]
public class mCoopLevelSettings : ScriptableObject
{
	public int buildIndex;
    public string levelName;
    public string levelDescription;
    public LevelType type;
    /// <summary>
    /// Private notes, shown as a multiline box in the inspector; no getter exposes them.
    /// </summary>
    [SerializeField, Multiline] private string comments;
    public int threeStarsCloneCount;
    public int twoStarsCloneCount;
    public int oneStarCloneCount;

    public int levelCompletionReward;
    public int threeStarsReward;
    public int twoStarsReward;
    public int oneStarReward;
    


    public enum LevelType { DEATHMATCH, DESTROY_MACHINE, DEFEND_MACHINE, BOSS_FIGHT }
}
