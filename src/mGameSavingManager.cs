/*
 * Mirrors a registered set of integer PlayerPrefs keys into one PlayFab user-data record and
 * restores them from it. registerNewKeyToSave lists a key and bumps an unsaved counter; doSave
 * uploads every listed key as a flat key/value string while that counter is positive, and
 * doRecover writes the record back into PlayerPrefs. Both need a logged-in account, and the
 * persisted "savnuto" flag decides which of the two may run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab.ClientModels;

public class mGameSavingManager : Singleton<mGameSavingManager> {
	

	const string SAVED_KEYS = "klickyvole";
	const string SAVE_ID = "GAME_PROGRESS_SAVE";
	const string END_LINE = "@;";
	const string PAIR_JOINT = "@=";

	public void initialise() {

	}

	public void doRecover() {
		if (!AccountManager.Instance.isUserLoggedIn ())
			return;

		if (PlayerPrefsPlus.GetBool ("savnuto"))
			return;

		StartCoroutine (recoverData ());
	}

	public void doSave() {
		// This is to prevent overwriting good save by a new game
		if (Time.realtimeSinceStartup > 60*3) {
			PlayerPrefsPlus.SetBool("savnuto", true);
		}

		if (!PlayerPrefsPlus.GetBool ("savnuto"))
			return;

		if (!AccountManager.Instance.isUserLoggedIn ())
			return;
		
		if (shouldSave())
			StartCoroutine (saveData ());
	}

	bool shouldSave() {
		// The counter is raised by registerNewKeyToSave and cleared after a successful upload.
		if (PlayerPrefs.GetInt ("unsavedKeys", 0) > 0)
			return true;
		return false;
	}

	IEnumerator recoverData() {

		GetUserDataRequest request = new GetUserDataRequest ();
		GetUserDataResult result = null;
		PlayFab.PlayFabError error = null;

		PlayFab.PlayFabClientAPI.GetUserData (request, (res) => {
			result = res;
		}, (err) => {
			error = err;
		});

		// Polls every half second until either PlayFab callback has fired.
		while (error == null && result == null) {
			yield return new WaitForSecondsRealtime(0.5f);
		}

		if (error != null) {
			Debug.Log ("Could not recover " + error.ErrorMessage);
		} else {
			Debug.Log ("Recovering data " + result.DataVersion);
			onRecoverDataReceived (result.Data);
		}
	}

	void onRecoverDataReceived(Dictionary<string, UserDataRecord> data) {

		string savedData = null;

		foreach (var kv in data) {
			if (kv.Key.Equals (SAVE_ID))
				savedData = kv.Value.Value;
		}

		if (savedData == null)
			return;

		Dictionary<string, string> map = stringToDictionary (savedData);

		foreach (var kv in map) {
			// Values must parse as integers; registering each key raises the unsaved counter, so
			// recovered data is uploaded by the next doSave that passes its checks.
			PlayerPrefs.SetInt (kv.Key, int.Parse (kv.Value));
			registerNewKeyToSave (kv.Key);
		}
	}

	IEnumerator saveData() {

		var request = new PlayFab.ClientModels.UpdateUserDataRequest();
		request.Data = new Dictionary<string, string> ();
		request.Data.Add (SAVE_ID, dictionaryToString (getData ()));

		PlayFab.ClientModels.UpdateUserDataResult result = null;
		PlayFab.PlayFabError error = null;

		PlayFab.PlayFabClientAPI.UpdateUserData (request, (res) => {
			result = res;
		}, (err) => {
			error = err;
		}); 

		while (error == null && result == null) {
			yield return new WaitForSecondsRealtime(0.5f);
		}

		// On failure the counter is left as is, so a later doSave tries again.
		if (error != null) {
		} else {
			onDataSuccessfulySaved ();
		}
	}

	void onDataSuccessfulySaved() {
		PlayerPrefs.SetInt ("unsavedKeys", 0);
	}

	Dictionary<string, string> getData() {

		Dictionary<string, string> dict = new Dictionary<string, string> ();

		string[] keys = PlayerPrefsArray.GetStringArray (SAVED_KEYS);
		foreach (string key in keys)
			if (!dict.ContainsKey(key))
				dict.Add (key, string.Empty+PlayerPrefs.GetInt(key));

		return dict;
	}

	public void registerNewKeyToSave(string key) {

		PlayerPrefs.SetInt ("unsavedKeys", PlayerPrefs.GetInt ("unsavedKeys", 0) + 1);

		string[] keys = PlayerPrefsArray.GetStringArray (SAVED_KEYS);
		// The counter goes up even when the key is already listed.
		foreach (string savedKey in keys) {
			if (savedKey.Equals (key))
				return;
		}

		List<string> keyList = new List<string> (PlayerPrefsArray.GetStringArray(SAVED_KEYS));
		keyList.Add (key);
		PlayerPrefsArray.SetStringArray (SAVED_KEYS, keyList.ToArray ());
	}

	void saveFinished(UpdateUserDataResult obj) {
		print ("SAVED DATA " + obj.DataVersion);
	}

	/// <summary>
	/// Example: {a:"3", b:"7"} becomes "a@=3@;b@=7@;", in dictionary enumeration order.
	/// </summary>
	static string dictionaryToString(Dictionary<string, string> dict) {
		string s = string.Empty;
		foreach (var kv in dict)
			s += kv.Key + PAIR_JOINT + kv.Value + END_LINE;
		return s;
	}

	static Dictionary<string,string> stringToDictionary(string source) {

		Dictionary<string, string> dict = new Dictionary<string, string> ();

		// Takes the text before the first PAIR_JOINT as key and up to the first END_LINE as value,
		// then cuts through that END_LINE; "a@=3@;b@=7@;" yields a→3, b→7.
		while (source.Contains(PAIR_JOINT) && source.Contains(END_LINE)) {
			string key = source.Substring (0, source.IndexOf (PAIR_JOINT));
			string value = source.Substring (source.IndexOf (PAIR_JOINT) + PAIR_JOINT.Length, source.IndexOf (END_LINE) - (source.IndexOf (PAIR_JOINT) + PAIR_JOINT.Length));
			dict.Add (key, value);
			source = source.Substring (source.IndexOf (END_LINE) + END_LINE.Length);
		}

		return dict;
	}
}
