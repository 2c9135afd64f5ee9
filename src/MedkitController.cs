/*
 * A dropped medkit that heals the health counters standing in its trigger and expires after a set
 * time. Each FixedUpdate shrinks the duration bar and destroys the whole kit once time runs out.
 * It then applies negative damage to each tracked counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class MedkitController : MonoBehaviour
{

    [SerializeField]
    private float healingPerSecond;
    [SerializeField]
    private float duration;
    private float currentDuration;
    [SerializeField]
    private GameObject durationBar;
    [SerializeField]
    private GameObject wholeKit;

    /// <summary>
    /// Filled and emptied by the trigger callbacks. An entry compares equal to null once its object
    /// is destroyed while inside, hence the check in the loop.
    /// </summary>
    private List<newHealthCounter> enteredHeatlhCounters = new List<newHealthCounter>();


    private void Awake()
    {
        currentDuration = duration;
    }

    private void FixedUpdate()
    {
        currentDuration -= Time.fixedDeltaTime;
        durationBar.transform.localScale = new Vector3(currentDuration / duration, 1, 1);

        if (currentDuration < 0)
        {
            Destroy(wholeKit);
        }

        foreach (newHealthCounter healthCounter in enteredHeatlhCounters)
        {
            if (healthCounter != null)
            {
                // Example: at 10 healing per second and a 0.02 s step, each step calls
                // getHit(-0.2).
                healthCounter.getHit(-healingPerSecond * Time.fixedDeltaTime);
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        newHealthCounter healthCounter = other.gameObject.GetComponent<newHealthCounter>();
        if (healthCounter != null)
        {
            enteredHeatlhCounters.Add(healthCounter);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        newHealthCounter healthCounter = other.gameObject.GetComponent<newHealthCounter>();
        if (healthCounter != null)
        {
            enteredHeatlhCounters.Remove(healthCounter);
        }
    }
}
