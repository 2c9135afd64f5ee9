/*
 * Holds the list of co-op levels; getSettings loads the asset from Resources on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class mCoopLevelsSettings : ScriptableObject
{
    [SerializeField] private List<CoopLevel> levels;

    public List<CoopLevel> getLevels()
    {
        return levels;
    }

    public static mCoopLevelsSettings getSettings()
    {
        return Resources.Load<mCoopLevelsSettings>("Settings/Coop/CoopLevels");
    }

    /// <summary>
    /// Linear search on build index: the first match wins, and null means no level has that index,
    /// so getCurrentLevelSettings returns null for a scene not in the list.
    /// </summary>
    public mCoopLevelSettings getLevel(int levelId)
    {
        foreach (CoopLevel level in levels)
        {
            if (level.level.buildIndex == levelId)
            {
                return level.level;
            }
        }
        return null;
    }

    public static mCoopLevelSettings getCurrentLevelSettings()
    {
        return getSettings().getLevel(MainSceneManager.getCurrentBuildIndex());
    }
}
