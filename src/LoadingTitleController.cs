/*
 * Animates trailing dots under title: 0, 1, 2 and 3 dots for half a second each, so at 1.2 s it
 * shows two dots. Past two seconds, one frame only resets the timer and leaves three dots showing,
 * and then the cycle restarts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingTitleController : MonoBehaviour {

    public string title;

    private float time;
    private float interval = .5f;

    void Update() {
        time += Time.deltaTime;

        if (time < interval) {
            GetComponent<Text>().text = title + "\n";
        } else if (time < interval * 2f) {
            GetComponent<Text>().text = title + "\n.";
        } else if (time < interval * 3f) {
            GetComponent<Text>().text = title + "\n..";
        } else if (time < interval * 4f) {
            GetComponent<Text>().text = title + "\n...";
        } else {
            time = 0;
        }
    }
}
