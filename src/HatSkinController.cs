/*
 * At start, swaps this head sprite and its hat for a skin head prefab when SkinsManager reports
 * one equipped. Skin 1 takes priority over 2, but skin 3 is checked separately afterwards, so
 * setSkin can run twice.
 */
using UnityEngine;

public class HatSkinController : MonoBehaviour {

    public static bool isSanta = false;

    public GameObject hat;
    public static bool triedSanta;
    [SerializeField]
    private float scale = 1f;
    private void Start()
    {
        if (!Singleton<SkinsManager>.Instance.isAnySkinEquipped()) {
            return;
        }
        if (Singleton<SkinsManager>.Instance.isSkinEquipped(1))
        {
            setSkin(1);
        }
        else {
            if (Singleton<SkinsManager>.Instance.isSkinEquipped(2))
            {
                setSkin(2);
            }
        }

        if (Singleton<SkinsManager>.Instance.isSkinEquipped(3)) {
            setSkin(3);
        }
    }

    /// <summary>
    /// For each id the steps are the same: hide the own and hat sprites, load the prefab under the
    /// PREFABS resource path, parent it here, scale it, copy the sorting layer and order so it
    /// draws in the same slot, and set the per-skin offset.
    /// </summary>
    private void setSkin(int id) {
        GameObject skin = null;
        if (id == 1)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            hat.GetComponent<SpriteRenderer>().enabled = false;
            skin = Instantiate(Resources.Load<GameObject>(Constants.ResourceNames.PREFABS + "skins/afrohead"));
            skin.transform.parent = transform;
            skin.transform.position = transform.position;
            // Set after parenting, so scale is relative to this object.
            skin.transform.localScale = new Vector3(scale, scale, 1);
            skin.GetComponent<SpriteRenderer>().sortingLayerID = GetComponent<SpriteRenderer>().sortingLayerID;
            skin.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
            // This local offset overrides the world position set a few lines above.
            skin.transform.localPosition = new Vector3(-0.2f, 0.7f, 0);
        }else if (id == 3) {
            GetComponent<SpriteRenderer>().enabled = false;
            hat.GetComponent<SpriteRenderer>().enabled = false;
            skin = Instantiate(Resources.Load<GameObject>(Constants.ResourceNames.PREFABS + "skins/classyHead"));
            skin.transform.parent = transform;
            skin.transform.position = transform.position;
            skin.transform.localScale = new Vector3(scale, scale, 1);
            skin.GetComponent<SpriteRenderer>().sortingLayerID = GetComponent<SpriteRenderer>().sortingLayerID;
            skin.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
            skin.transform.localPosition = new Vector3(-0.09f, 0.7f, 0);
        }
        else if (id == 2) {
            GetComponent<SpriteRenderer>().enabled = false;
            hat.GetComponent<SpriteRenderer>().enabled = false;
            skin = Instantiate(Resources.Load<GameObject>(Constants.ResourceNames.PREFABS + "skins/santahead"));
            skin.transform.parent = transform;
            skin.transform.position = transform.position;
            skin.transform.localScale = new Vector3(scale, scale, 1);
            skin.GetComponent<SpriteRenderer>().sortingLayerID = GetComponent<SpriteRenderer>().sortingLayerID;
            skin.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
            skin.transform.localPosition = new Vector3(-0.50f, 0.95f, 0);
        }
        // The chained assignment zeroes the rotation of both the new skin and this object.
        skin.transform.localEulerAngles = transform.localEulerAngles = new Vector3(0, 0, 0);
    }
}
