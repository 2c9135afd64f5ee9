/*
 * An integer kept in PlayerPrefs under the key the caller gives, with a default for a key not yet
 * written. Every write is registered for the cloud save.
 */
using UnityEngine;

public class PersistedValue
{
	private string key;
	private int defaultValue;

	private PersistedValue(string key, int defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public static PersistedValue getPersistedInt(string key, int defaultValue = 0)
	{
		return new PersistedValue(key, defaultValue);
	}

	public int getValue()
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public void setValue(int value)
	{
		PlayerPrefs.SetInt(key, value);
		Singleton<mGameSavingManager>.Instance.registerNewKeyToSave(key);
	}

	public bool getBool()
	{
		return getValue() != 0;
	}

	public void setBool(bool value)
	{
		setValue(value ? 1 : 0);
	}
}
