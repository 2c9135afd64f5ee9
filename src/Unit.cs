/*
 * Entry of the single-player unit list: the unit asset.
 */
using System;

[Serializable]
public class Unit
{
    public PlayerUnit unit;
}
