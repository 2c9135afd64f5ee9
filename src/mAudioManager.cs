/*
 * Stores the music and sound-effect on/off flags through PlayerPrefsPlus and passes changes to
 * mMusicManager and mSfxManager. Reading a flag that was never stored first writes true through
 * its setter, which also applies the enabled state.
 */
using UnityEngine;

public class mAudioManager : Singleton<mAudioManager>
{
    private const string PP_KEY_MUSIC = "music";
    private const string PP_KEY_SFX = "sfx";

    protected mAudioManager()
    {
    }

    public void init()
    {
        Singleton<mMusicManager>.Instance.init();
        Singleton<mSfxManager>.Instance.init();
    }

    public void setMusicEnabled(bool on)
    {
        PlayerPrefsPlus.SetBool(PP_KEY_MUSIC, on);
        // The flag is saved first; mute is its opposite, so disabling music mutes the source.
        Singleton<mMusicManager>.Instance.setMute(!on);
    }

    public void setSfxEnabled(bool on)
    {
        PlayerPrefsPlus.SetBool(PP_KEY_SFX, on);
        Singleton<mSfxManager>.Instance.setEnabled(on);
    }

    public bool isMusicEnabled()
    {
        if (!PlayerPrefsPlus.HasKey(PP_KEY_MUSIC)) setMusicEnabled(true);
        return PlayerPrefsPlus.GetBool(PP_KEY_MUSIC, true);
    }

    public bool isSfxEnabled()
    {
        if (!PlayerPrefsPlus.HasKey(PP_KEY_SFX)) setSfxEnabled(true);
        return PlayerPrefsPlus.GetBool(PP_KEY_SFX, true);
    }

}
