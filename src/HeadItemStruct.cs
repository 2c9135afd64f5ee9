/*
 * Entry of the head item list: the head item asset.
 */
using System;

[Serializable]
public struct HeadItemStruct
{
    public HeadItem headItem;
}
