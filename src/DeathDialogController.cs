/*
 * Shows a dialog whose fill image grows from 0 to 1 over timeout seconds of unscaled time, then
 * starts the next round. Calling nextRound early stops the countdown first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DeathDialogController : MonoBehaviour
{
	[SerializeField]
	private float timeout;
	[SerializeField]
	private Image fillImage;

	public void show(){
		gameObject.SetActive (true);
		StartCoroutine (timeoutRoutine ());
	}

	public void hide(){
		gameObject.SetActive (false);
	}

	private IEnumerator timeoutRoutine(){
		float time = 0;
		while (time <= timeout) {
			time += Time.unscaledDeltaTime;
			fillImage.fillAmount = time / timeout;
			yield return null;
		}
		nextRound ();
	}

	public void nextRound(){
		StopAllCoroutines ();
		UiManager.getInstance ().startNextRound ();
	}
}
