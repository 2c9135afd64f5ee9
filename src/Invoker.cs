/*
 * Runs a method after a delay in real time, on a kept object, so it runs whatever the time scale
 * and across scene loads. A method whose object has been destroyed meanwhile is not run.
 */
using System.Collections;
using UnityEngine;

public class Invoker : Singleton<Invoker>
{
	public static void InvokeDelayed(Invokable invokable, float seconds)
	{
		Instance.StartCoroutine(Instance.invokeRoutine(invokable, seconds));
	}

	private IEnumerator invokeRoutine(Invokable invokable, float seconds)
	{
		yield return new WaitForSecondsRealtime(seconds);
		Object target = invokable.Target as Object;
		if (invokable.Target is Object && target == null)
		{
			yield break;
		}
		invokable();
	}
}
