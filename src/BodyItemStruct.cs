/*
 * Entry of the body item list: the body item asset.
 */
using System;

[Serializable]
public struct BodyItemStruct
{
    public BodyItem bodyItem;
}
