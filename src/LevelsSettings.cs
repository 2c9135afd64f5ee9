/*
 * Holds the list of single-player levels and the common tips; getSettings loads the asset from
 * Resources on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelsSettings : ScriptableObject
{
    [SerializeField] private List<Level> levels;
    [SerializeField] private string[] tips;

    public List<Level> getLevels()
    {
        return levels;
    }

    public string[] getTips()
    {
        return tips;
    }

    public static LevelsSettings getSettings()
    {
        return Resources.Load<LevelsSettings>("Settings/Levels");
    }

    /// <summary>
    /// Linear search on build index: the first match wins, and null means no level has that index.
    /// </summary>
    public LevelSettings getLevel(int levelId)
    {
        foreach (Level level in levels)
        {
            if (level.level.buildIndex == levelId)
            {
                return level.level;
            }
        }
        return null;
    }

    public static LevelSettings getCurrentLevelSettings()
    {
        return getSettings().getLevel(MainSceneManager.getCurrentBuildIndex());
    }
}
