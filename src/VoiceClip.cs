/*
 * Picks voice clip paths from Resources, counting the clips for each voice type and stage once, on
 * first use. Each path names a numbered asset from 1 to n under a folder for the lowercase type
 * and stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VoiceClip : Singleton<VoiceClip> {
	
	private const string VOICES_FOLDER = "audio/sfx/voices/";

	/// <summary>
	/// A single interval shared by every voice type and stage.
	/// </summary>
	private const float MIN_SOUND_INTERVAL = 3f;

	private Dictionary<string, Dictionary<string, int>> voicesMap;

	/// <summary>
	/// Starts at 0, so no voice plays during the first three seconds of real time.
	/// </summary>
	private float lastPlayedSound;
	
	public void initialise() {
		voicesMap = new Dictionary<string, Dictionary<string, int>>();
		foreach (UnitVoiceType type in Enum.GetValues(typeof(UnitVoiceType))) {
			Dictionary<string, int> unitVoices = new Dictionary<string, int>();
			foreach (UnitVoiceStage stage in Enum.GetValues(typeof(UnitVoiceStage))) {
				unitVoices.Add(stage.ToString().ToLower(), getSoundCount(VOICES_FOLDER + type.ToString().ToLower() + "/" + stage.ToString().ToLower() + "/"));
			}
			voicesMap.Add(type.ToString().ToLower(), unitVoices);
		}
	}
	
	private int getSoundCount(string folder) {
		// Assets are loaded only to count them and are unloaded right away; a missing folder
		// counts as 0.
		UnityEngine.Object[] objects = Resources.LoadAll(folder);
		int count = objects.Length;
		foreach (UnityEngine.Object obj in objects) {
			Resources.UnloadAsset(obj);
		}
		return count;
	}
	
	public string getVoiceClip(UnitVoiceType type, UnitVoiceStage stage) {
		if (voicesMap == null) {
			initialise();
		}

		if (!shouldPlayVoiceSound(stage)) {
			return null;
		}

		int voicesCount = voicesMap[type.ToString().ToLower()][stage.ToString().ToLower()];
		if (voicesCount == 0) {
			return null;
		}

		lastPlayedSound = Time.realtimeSinceStartup;
		// Integer Range excludes its upper bound, so with 3 clips the path ends in 1, 2 or 3, for
		// example audio/sfx/voices/<type>/jump/2.
		return VOICES_FOLDER + type.ToString().ToLower() + "/" + stage.ToString().ToLower() + "/" + UnityEngine.Random.Range(1, voicesCount + 1);		
	}

	private bool shouldPlayVoiceSound(UnitVoiceStage stage) {
		if (lastPlayedSound + MIN_SOUND_INTERVAL > Time.realtimeSinceStartup) {
			return false;
		}

		return true;
	}
}
