/*
 * Base of the game's managers: Instance gives the live component of type T, or creates one on a
 * new object that is kept across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					GameObject singleton = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(singleton);
					instance = singleton.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
