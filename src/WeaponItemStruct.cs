/*
 * Entry of the weapon item list: the weapon item asset.
 */
using System;

[Serializable]
public struct WeaponItemStruct
{
    public WeaponItem weaponItem;
}
