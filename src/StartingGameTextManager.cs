/*
 * Shows a countdown label that starts at waitTime and drops by the frame time on every Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartingGameTextManager : MonoBehaviour {

    public Text startingText;

    public int waitTime;

    private float currentWait;

    void Awake() {
        currentWait = waitTime;
        setText();
    }

    private void Update() {
        currentWait -= Time.deltaTime;
        setText();
    }

    private void setText() {
        // The cast truncates toward zero, so 4.7 shows as 4 and -0.5 shows as 0.
        startingText.text = "Starting game in\n" + (int)currentWait;
    }
}
