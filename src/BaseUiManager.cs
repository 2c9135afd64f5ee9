/*
 * Keeps a static pointer to the last awakened UI manager and owns one optional unit-control panel
 * that subclasses attach, show, hide or query. Until a panel is attached, showing does nothing and
 * querying returns null.
 */
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public abstract class BaseUiManager : MonoBehaviour
{
    public static BaseUiManager instance;
    private RectTransform unitControl;

    protected virtual void Awake()
    {
        instance = this;
    }

    public virtual void addUnitControlUI(RectTransform rect)
    {
        this.unitControl = rect;
        // The panel is reparented without keeping its world position, then reset to unit scale and
        // zero offsets so it fills its anchors.
        rect.SetParent(GetComponent<RectTransform>(), false);
        rect.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        rect.offsetMax = new Vector2(0, 0);
        rect.offsetMin = new Vector2(0, 0);
    }

    public virtual void showUnitControl(bool show)
    {
        if (unitControl != null)
        {
            unitControl.gameObject.SetActive(show);
        }
    }

    public virtual UnitUIManager getUnitControl()
    {
        if (unitControl != null)
        {
            return unitControl.gameObject.GetComponent<UnitUIManager>();
        }
        return null;
    }

    public virtual bool supportsDroppingBlueCoins()
    {
        return true;
    }
}
