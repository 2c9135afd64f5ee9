/*
 * Entry of the co-op level list: the level's settings and the stars needed to unlock it.
 */
using System;

[Serializable]
public class CoopLevel
{
    public mCoopLevelSettings level;
    public int starsRequired;
}
