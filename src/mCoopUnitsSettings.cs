/*
 * Holds co-op unit entries loaded from Resources. getUnit reloads the asset, scans for the first
 * entry whose unit id matches, and throws instead of returning null when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class mCoopUnitsSettings : ScriptableObject
{
    [SerializeField] private List<CoopUnit> units;

    public List<CoopUnit> getUnits()
    {
        return units;
    }

    public static mCoopUnitsSettings getSettings()
    {
        return Resources.Load<mCoopUnitsSettings>("Settings/Coop/CoopUnits");
    }

    public static CoopUnit getUnit(int unitId)
    {
        foreach (CoopUnit unit in getSettings().units)
        {
            if (unit.unit.UnitId == unitId)
            {
                return unit;
            }
        }

        throw new Exception("Unknown unit id.");
    }
}
