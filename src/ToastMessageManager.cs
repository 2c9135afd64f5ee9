/*
 * Shows one text toast, loaded from a Resources prefab on first use, and hides it four unscaled
 * real-time seconds after the latest message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastMessageManager : MonoBehaviour {

	[SerializeField] Text message;

	const float DURATION = 4f;

	float startTime;

	/// <summary>
	/// Round-robin slots; with one slot the index wraps straight back to 0, so a new message reuses
	/// the visible toast and restarts its timer.
	/// </summary>
	static ToastMessageManager[] instances = new ToastMessageManager[1];
	static int currentInstance = 0;

	private void show(string msg) {
		gameObject.SetActive (true);
		message.text = msg;
		startTime = Time.realtimeSinceStartup;
	}

	private void Update() {
		if (Time.realtimeSinceStartup > startTime + DURATION) {
			gameObject.SetActive (false);
		}
	}

	public static void showMessage(string msg) {
		if (instances[currentInstance]==null) {
			instances [currentInstance] = Instantiate (Resources.Load<GameObject>("prefabs/ui/ToastMessage")).GetComponent<ToastMessageManager> ();
		}
		instances [currentInstance].gameObject.SetActive (false);
		instances [currentInstance].show (msg);
		currentInstance++;
		if (currentInstance >= instances.Length) {
			currentInstance = 0;
		}
	}
}
