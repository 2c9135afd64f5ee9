/*
 * Shows the connection latency, such as "85ms", every frame while in a room; outside a room the
 * last text stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class mLobbyLatencyTextController : MonoBehaviour {

    private Text text;

    private void Awake() {
        text = GetComponent<Text>();
    }

    private void Update() {
        if (ConnectionController.getInstance().isInRoom()) {
            text.text = ConnectionController.getInstance().getLatency() + "ms";
        }
    }
}
