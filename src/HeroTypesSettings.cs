/*
 * Asset listing hero types; getSettings loads it from Resources on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Hero Settings", menuName = "Hero/Settings")]
public class HeroTypesSettings : ScriptableObject
{
    [SerializeField] private List<HeroTypeStruct> heroTypes;

    public List<HeroTypeStruct> geHeroTypes()
    {
        return heroTypes;
    }

    public static HeroTypesSettings getSettings()
    {
        return Resources.Load<HeroTypesSettings>("Settings/Hero/HeroTypesSettings");
    }

    /// <summary>
    /// Matches by genotype id rather than by reference, so any GenoType carrying the same id finds
    /// the type; the first match wins and no match throws.
    /// </summary>
    public HeroType getHeroType(GenoType gntype)
    {
        foreach (HeroTypeStruct heroTypeStruct in heroTypes)
        {
            if (heroTypeStruct.heroType.getGenoType().getId() == gntype.getId())
            {
                return heroTypeStruct.heroType;
            }
        }
        throw new Exception("Genotype nema nastavanej HeroType vole");
    }
}
