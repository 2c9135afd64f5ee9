/*
 * The bar shows boss health by scaling the health object's local x to the given fraction, keeping
 * its y.
 */
using UnityEngine;

public class mBossHealthBar : HealthBar
{
    [SerializeField]
    private GameObject backGround;
    [SerializeField]
    private GameObject health;

    public override void scaleBar(float percentage)
    {
        // Percentage is used directly as the x scale, so 0.25 draws a quarter-width bar.
        health.transform.localScale = new Vector3(percentage, health.transform.localScale.y, 1);
    }

    public override void show(bool on)
    {
        health.SetActive(true);
        backGround.SetActive(true);
    }
}
