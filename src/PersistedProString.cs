/*
 * A string kept in PlayerPrefs under the key the caller gives; getValue is null until it is set.
 */
using UnityEngine;

public class PersistedProString
{
	private string key;

	public PersistedProString(string key)
	{
		this.key = key;
	}

	public string getValue()
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return null;
		}
		return PlayerPrefs.GetString(key);
	}

	public void setValue(string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
