/*
 * Shows the room latency, refreshed about every 1.1 seconds by a call that reschedules itself and
 * is started in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class mLatencyTextManager : MonoBehaviour {

	Text text;
	void Awake (){
		text = GetComponent<Text>();
		UpdateText();
	}

	void UpdateText() {
		if (ConnectionController.getInstance().isInRoom()){
			text.text = ConnectionController.getInstance().getLatency().ToString();
		}

        Invoker.InvokeDelayed(UpdateText,1.1f);
	}
}
