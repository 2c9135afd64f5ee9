/*
 * Entry of the single-player level list: the level's settings and the stars needed to unlock it.
 */
using System;

[Serializable]
public class Level
{
    /// <summary>
    /// Build index of the prologue (the tutorial mission).
    /// </summary>
    public const int TUTORIAL = 6;

    public LevelSettings level;
    public int starsRequired;
}
