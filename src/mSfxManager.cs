using UnityEngine;
using System.Collections.Generic;

/*
 * A class for controlling sounds.
 */
public class mSfxManager : Singleton<mSfxManager>
{
    private const float SFX_VOLUME_COEFICIENT = 2.0f;
    private const int SOURCES_COUNT = 5;

    private int currentSource;

    private List<AudioSource> audioSources = new List<AudioSource>();

    public void init()
    {
        if (Singleton<mAudioManager>.Instance.isSfxEnabled())
            AudioListener.volume = getVolume() * SFX_VOLUME_COEFICIENT;
        else
            AudioListener.volume = 0;
    }

    private void Awake()
    {
        for (int i = 0; i < SOURCES_COUNT; i++)
        {
            audioSources.Add(gameObject.AddComponent<AudioSource>());
            audioSources[i].playOnAwake = false;
            audioSources[i].ignoreListenerVolume = true;
        }
    }

    /*
     * Plays the default button click sound.
     */
    public void playButtonClick()
    {
        playClip(mSfxClip.BUTTON_CLICK, 0.3f);
    }

    /*
     * Loads and plays an AudioClip.
     * 
     * @param clip: the sound effect to play
     * @param volume: the volume multiplier
     */
    public void playClip(mSfxClip clip, float volume = 1.0f) {
        playClip(clip.getFileName(), volume);
    }

    /*
     * Loads and plays an AudioClip.
     * 
     * @param filename: the resource path of the sound file
     * @param volume: the volume multiplier
     */
    public void playClip(string filename, float volume = 1.0f)
    {
        if (filename != null && Singleton<mAudioManager>.Instance.isSfxEnabled()) startClip(loadClip(filename),volume);
    }

    private AudioClip loadClip(string filename)
    {
        AudioClip clip = Resources.Load(filename) as AudioClip;
        if (clip == null) throw new System.ArgumentException("Soundfile not found: " + filename);
        return clip;
    }

    private void startClip(AudioClip clip, float volume)
    {
        audioSources[currentSource].clip = clip;
        audioSources[currentSource].PlayOneShot(clip, volume * SFX_VOLUME_COEFICIENT * getVolume());
        currentSource++;
        if (currentSource >= SOURCES_COUNT) currentSource = 0;
    }

    /*
     * Enables or disables all sounds by
     * muting or unmuting the AudioListener
     * and this manager's own sources, which ignore it.
     * 
     * @param enabled: mute/unmute
     */
    public void setEnabled(bool enabled)
    {
        if (!enabled) AudioListener.volume = 0f;
        else AudioListener.volume = getVolume() * SFX_VOLUME_COEFICIENT;
        foreach (AudioSource source in audioSources) source.mute = !enabled;
    }

    /*
     * Sets the sfx volume to <volume>.
     * 
     * @param volume: the volume
     */
    public void setVolume(float volume)
    {
        PlayerPrefs.SetFloat("sfxvolume", volume);
        if (Singleton<mAudioManager>.Instance.isSfxEnabled()) AudioListener.volume = getVolume() * SFX_VOLUME_COEFICIENT;
    }

    /*
     * @returns the current sfx volume
     */
    public float getVolume()
    {
        return PlayerPrefs.GetFloat("sfxvolume", 0.5f);
    }
}
