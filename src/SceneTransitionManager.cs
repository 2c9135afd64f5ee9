/*
 * Moves between scenes through a short transition: goToScene announces the scene about to load,
 * lets the transition run in real time, loads the scene by build index and then calls back. With
 * -1 the transition and the callback run without a load. A call while a transition runs is ignored (it answers false).
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionManager : Singleton<SceneTransitionManager>
{
	public static event Action<int> transitionStarted;

	[SerializeField]
	private float transitionTime = 0.3f;

	private bool transitioning;

	public bool goToScene(int buildIndex, Action onTransitionFinished = null)
	{
		if (transitioning) return false;
		transitioning = true;
		StartCoroutine(transitionRoutine(buildIndex, onTransitionFinished));
		return true;
	}

	private IEnumerator transitionRoutine(int buildIndex, Action onTransitionFinished)
	{
		if (buildIndex != -1 && transitionStarted != null)
		{
			transitionStarted(buildIndex);
		}

		yield return new WaitForSecondsRealtime(transitionTime);

		if (buildIndex != -1)
		{
			SceneManager.LoadScene(buildIndex);
			// The scene is in place from the next frame on.
			yield return null;
		}

		transitioning = false;
		if (onTransitionFinished != null)
		{
			onTransitionFinished();
		}
	}
}
