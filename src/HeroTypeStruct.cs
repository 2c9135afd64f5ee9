/*
 * Entry of the hero type list: the hero type asset.
 */
using System;

[Serializable]
public struct HeroTypeStruct
{
    public HeroType heroType;
}
