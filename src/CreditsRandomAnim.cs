/*
 * Makes a credits character act at random: first after 1–5 s, then every 2–6 s. Each time it draws
 * 0–5 (the integer upper bound is exclusive): 0 toggles running, 1 or 2 turns it back or front, 3
 * stops running, and 4 or 5 do nothing.
 */
using UnityEngine;

public class CreditsRandomAnim : MonoBehaviour {

    private float nextRandom;

    private void Awake() {
        nextRandom = Random.Range(1f, 5f);
    }

    void Update () {
        nextRandom -= Time.deltaTime;
        if(nextRandom < 0) {
            nextRandom = Random.Range(2f, 6f);

            int next = Random.Range(0, 6);
            if(next == 0) {
                if (GetComponent<Animator>().GetBool("running")) {
                    GetComponent<Animator>().SetBool("running", false);
                } else {
                    GetComponent<Animator>().SetBool("running", true);
                }
            } else if (next == 1) {
                transform.localEulerAngles = new Vector3(0, 180, 0);
            } else if (next == 2) {
                transform.localEulerAngles = new Vector3(0, 0, 0);
            } else if (next == 3) {
                GetComponent<Animator>().SetBool("running", false);
            }
        }
    }
}
