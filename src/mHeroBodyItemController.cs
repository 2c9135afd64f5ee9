/*
 * Body item prefab that instantiates a copy of its own game object under a parent at the
 * serialized local offset.
 */
using UnityEngine;

public abstract class mHeroBodyItemController : mHeroController
{
    [SerializeField]
    private float offsetX;
    [SerializeField]
    private float offsetY;

    public GameObject createBodyItem(Transform parent)
    {
        GameObject obj = Instantiate(gameObject, parent);
        obj.transform.localPosition = new Vector3(offsetX, offsetY);
        return obj;
    }
}
