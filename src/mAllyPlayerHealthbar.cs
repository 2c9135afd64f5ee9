/*
 * Shows an allied player's health as a circle scaled evenly in x and y by the health fraction,
 * with a background circle shown and hidden along with it.
 */
using UnityEngine;

public class mAllyPlayerHealthbar : HealthBar
{

    [SerializeField]
    private GameObject healthCircle;
    [SerializeField]
    private GameObject backgroundCircle;

    public override void scaleBar(float percentage)
    {
        healthCircle.transform.localScale = new Vector3(percentage, percentage, 0);
    }

    public override void show(bool on)
    {
        healthCircle.SetActive(on);
        backgroundCircle.SetActive(on);
    }
}
