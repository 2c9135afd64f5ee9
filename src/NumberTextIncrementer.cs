/*
 * Counts a Text label from one integer to another over a duration measured in unscaled time, so
 * the count keeps running while the time scale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberTextIncrementer : MonoBehaviour
{
    private bool running = false;

    private int from;

    private int to;

    private float duration;

    private float currentDuration;

    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {
        currentDuration += Time.unscaledDeltaTime;

        if (running)
        {
            if (currentDuration > duration)
            {
                running = false;
                text.text = "" + to;
            }
            else
            {
                // The interpolated value is truncated, and the exact target is written only once
                // the duration has passed.
                text.text = (int)Mathf.Lerp(from, to, currentDuration / duration) + "";
            }
        }
    }

    public void incrementText(int from, int to, float duration)
    {
        this.from = from;
        this.to = to;
        this.duration = duration;
        this.currentDuration = 0;
        this.running = true;
    }
}
