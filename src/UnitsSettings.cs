/*
 * Holds single-player unit entries loaded from Resources. getUnit reloads the asset, scans for the
 * first entry whose unit id matches, and throws instead of returning null when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitsSettings : ScriptableObject
{
    [SerializeField] private List<Unit> units;

    public List<Unit> getUnits()
    {
        return units;
    }

    public static UnitsSettings getSettings()
    {
        return Resources.Load<UnitsSettings>("Settings/Units");
    }

    public static Unit getUnit(int unitId)
    {
        foreach (Unit unit in getSettings().units)
        {
            if (unit.unit.UnitId == unitId)
            {
                return unit;
            }
        }

        throw new Exception("Unknown unit id.");
    }
}
