/*
 * Mirrors the head horizontally through its scale when it faces left.
 */
using UnityEngine;

public class HeroHeadController : HeroBodyItemController
{
    public void flipSymbol(bool facingLeft)
    {
        transform.localScale = new Vector3(facingLeft ? -1 : 1, 1, 1);
    }
}
