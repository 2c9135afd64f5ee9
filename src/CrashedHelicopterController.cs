/*
 * Freezes a crashed helicopter wreck after a delay: once timeout seconds pass, its rigidbody turns
 * static and its collider is disabled.
 */
using System.Collections;
using UnityEngine;

public class CrashedHelicopterController : MonoBehaviour {

    [SerializeField]
    private float timeout;

    private void Start() {
        StartCoroutine(sleepRoutine());
    }

    private IEnumerator sleepRoutine() {
        // The body is fetched before the wait, so the component lookup happens on the first frame
        // rather than after the delay.
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        yield return new WaitForSeconds(timeout);
        body.bodyType = RigidbodyType2D.Static;
        GetComponent<Collider2D>().enabled = false;
    }

}
