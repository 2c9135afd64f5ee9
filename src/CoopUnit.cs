/*
 * Entry of the co-op unit list: the co-op unit asset.
 */
using System;

[Serializable]
public class CoopUnit
{
    public mPlayerUnit unit;
}
