/*
 * Flies a dropped coin in a straight line toward the coin counter's world position. It then fires
 * the finish callback, makes the counter grow and destroys itself. initialise places the coin and
 * its parent at a start transform, and Start records that point and begins the flight.
 */
using System;
using UnityEngine;

public class DroppedCoinController : MonoBehaviour
{
    private bool collecting = false;

    public event Action onFinished;

    private Vector3 startPosition;

    private float moveTime = 0;
    private float totalTime;


    public void initialise(Action onFinished, Transform start)
    {
        this.onFinished = onFinished;
        transform.parent.position = start.transform.position;
        transform.position = start.transform.position;
    }

    void Start()
    {
        startPosition = transform.position;
        totalTime = Mathf.Abs(startPosition.x - CoinImageManager.instance.getWorldPos().x);
        // Flight time grows with the square root of horizontal distance: 16 units gives sqrt(16) /
        // 10 + 0.2 = 0.6 seconds.
        totalTime = Mathf.Sqrt(totalTime) / 10 + 0.2f;
        collecting = true;
    }

    void FixedUpdate()
    {
        if(collecting)
        {
            Vector3 destination = CoinImageManager.instance.getWorldPos();
            moveTime += Time.fixedDeltaTime;
            // The target is re-read every step, so the coin follows the counter if the counter
            // moves.
            transform.position = new Vector3(Mathf.Lerp(startPosition.x, destination.x, moveTime / totalTime), Mathf.Lerp(startPosition.y, destination.y, moveTime / totalTime), 0f);
            if(moveTime > totalTime)
            {
                onFinished();
                CoinImageManager.instance.Grow();
                Destroy(gameObject);
            }
        }
    }

}
