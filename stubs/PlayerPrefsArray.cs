// Stands in for the PlayerPrefsArray asset: int and string arrays kept in PlayerPrefs (each as one JSON string under its key).
using Newtonsoft.Json;
using UnityEngine;

public class PlayerPrefsArray
{
    public static void SetIntArray(string key, int[] value)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value ?? new int[0]));
    }

    /// <summary>An empty array when nothing is stored under the key.</summary>
    public static int[] GetIntArray(string key)
    {
        return read<int>(key);
    }

    public static void SetStringArray(string key, string[] value)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value ?? new string[0]));
    }

    /// <summary>An empty array when nothing is stored under the key.</summary>
    public static string[] GetStringArray(string key)
    {
        return read<string>(key);
    }

    private static T[] read<T>(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return new T[0];
        try
        {
            return JsonConvert.DeserializeObject<T[]>(PlayerPrefs.GetString(key)) ?? new T[0];
        }
        catch (JsonException)
        {
            return new T[0];
        }
    }
}
