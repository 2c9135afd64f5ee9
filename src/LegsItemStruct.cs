/*
 * Entry of the legs item list: the legs item asset.
 */
using System;

[Serializable]
public struct LegsItemStruct
{
    public LegsItem legsItem;
}
