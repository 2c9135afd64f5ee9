/*
 * Lays out the hero preview. It resets the transform, composes the hero and moves its sprites into
 * the UI sorting layer; two frames later it applies the configured scale and a rotation mirrored
 * about Y. The static instance lets other code rerun renderPreview.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroPreviewController : MonoBehaviour
{
    public static HeroPreviewController instance;

    [SerializeField] private float scale;
    [SerializeField] private float zRotation;

    public void Awake()
    {
        instance = this;
        renderPreview();
    }

    public void renderPreview()
    {
        StartCoroutine(repositionRoutine());
    }

    private IEnumerator repositionRoutine()
    {
        // The hero is composed with identity scale and rotation, so its children are built before
        // the preview transform is applied.
        transform.localScale = new Vector3(1,1,1);
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        GetComponentInChildren<HeroComposer>().composeHero(false);
        foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            // Orders under 900 get 1000 added, e.g. 5 becomes 1005; the result is never below 900,
            // so a second run leaves it unchanged.
            if(spriteRenderer.sortingOrder < 900) spriteRenderer.sortingOrder += 1000;
            spriteRenderer.sortingLayerName = "UI";
        }
        yield return null;
        yield return null;
        transform.localScale = new Vector3(scale,scale,1);
        transform.localRotation = Quaternion.Euler(0, 180, zRotation);
    }
}
