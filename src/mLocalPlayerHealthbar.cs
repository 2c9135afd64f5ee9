/*
 * Shows the local player's health as a triangle stretched only vertically by the health fraction,
 * with its background shown and hidden along with it.
 */
using UnityEngine;

public class mLocalPlayerHealthbar : HealthBar
{

    [SerializeField]
    private GameObject healthTriangle;
    [SerializeField]
    private GameObject backgroundTriangle;

    public override void scaleBar(float percentage)
    {
        healthTriangle.transform.localScale = new Vector3(1, percentage, 0);   
    }

    public override void show(bool on)
    {
        healthTriangle.SetActive(on);
        backgroundTriangle.SetActive(on);
    }
}
