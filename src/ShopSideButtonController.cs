/*
 * Drives a side tab's Animator from its Toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSideButtonController : MonoBehaviour
{
    [SerializeField] private bool active;
    [SerializeField] private Material grayScaleMaterial;


    // Use this for initialization
	private void Start () {
	    if (active)
        {
            GetComponent<Toggle>().isOn = true;
            // The listener is added after isOn is set, so the start state fires "selected" once,
            // from this call alone.
            selected(true);
        }
        GetComponent<Toggle>().onValueChanged.AddListener(selected);
	}

    private void selected(bool on)
    {
        GetComponent<Animator>().SetTrigger(on ? "selected" : "notselected");
    }
}
