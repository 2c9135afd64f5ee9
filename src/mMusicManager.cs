using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/*
 * A class for controlling music.
 * Plays music with respect to the current scene.
 */
public class mMusicManager : Singleton<mMusicManager> {

	private const string CURRENT_SOUNDTRACK = "comitohraje";

	private static readonly string[] MENU_MUSIC = new string[] { "unbeatableGuildLong" };
	private static readonly string[] BATTLE_MUSIC = new string[] {"unbeatableGuildLong"};
	private static readonly string METAL_MUSIC = "metal";

	private const float MAX_MUSIC_VOLUME = 0.5f;
	private const string MUSIC_DIRECTORY = "audio/music/";

	//variables
	private bool playingBattleMusic;
	private bool muting;
	private bool raising;
	private float fadeFactor;

	//components
	private AudioSource musicSource;
	private SOUNDTRACK_TYPE currentType;

	private void Awake() {
		restoreSoundtrackType();

		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.volume = 0;
		musicSource.loop = true;
		musicSource.playOnAwake = false;
		musicSource.ignoreListenerVolume = true;
	}

	private void Start() {
		loadMenuClip();
		raiseSlowly(0.1f);
		SceneManager.sceneLoaded += sceneLoaded;
		SceneTransitionManager.transitionStarted += changingScene;
		setMute(!Singleton<mAudioManager>.Instance.isMusicEnabled());
	}

	public SOUNDTRACK_TYPE getCurrentMusicType() {
		return currentType;
	}

	public void setSoundtrack(SOUNDTRACK_TYPE type) {
		currentType = type;

		switch (type) {
		case SOUNDTRACK_TYPE.DEFAULT: PlayerPrefs.SetInt(CURRENT_SOUNDTRACK, 0); break;
		case SOUNDTRACK_TYPE.METAL: PlayerPrefs.SetInt(CURRENT_SOUNDTRACK, 1); break;
		default: throw new System.Exception("Nevim co hrat");
		}

		loadMenuClip();
	}

	private void restoreSoundtrackType() {
		if (!PlayerPrefs.HasKey(CURRENT_SOUNDTRACK)) currentType = SOUNDTRACK_TYPE.DEFAULT;
		else if (PlayerPrefs.GetInt(CURRENT_SOUNDTRACK) == 1) currentType = SOUNDTRACK_TYPE.METAL;
		else currentType = SOUNDTRACK_TYPE.DEFAULT;
	}


	public void init()
	{

	}

	/*
     * Mutes or unmutes the music source.
     */
	public void setMute(bool on)
	{
		musicSource.mute = on;
	}

	/*
     * Called after a scene is loaded.
     * Determines whether to raise volume or to start playing a new clip.
     */
	private void sceneLoaded(Scene scene, LoadSceneMode mode)
	{
		raiseSlowly(0.2f);
	}

	/*
     * Called before a scene is loaded.
     * Lowers the volume if the new scene needs a different clip.
     */
	private void changingScene(int sceneIndex)
	{
		if (isBattleScene(sceneIndex) != playingBattleMusic) muteSlowly(0.35f);

	}

	private void loadMenuClip() {
		if (currentType == SOUNDTRACK_TYPE.DEFAULT) {
			musicSource.clip = Resources.Load<AudioClip>(MUSIC_DIRECTORY + MENU_MUSIC[Random.Range(0, MENU_MUSIC.Length)]);
			musicSource.Play();
		} else if (currentType == SOUNDTRACK_TYPE.METAL) {
			musicSource.clip = Resources.Load<AudioClip>(MUSIC_DIRECTORY + METAL_MUSIC);
			musicSource.Play();
		}
	}

	private void loadBattleClip()
	{
        if (currentType == SOUNDTRACK_TYPE.DEFAULT)
        {
            musicSource.clip = Resources.Load<AudioClip>(MUSIC_DIRECTORY + BATTLE_MUSIC[Random.Range(0, BATTLE_MUSIC.Length)]);
            musicSource.Play();
        }
	}

	private void checkMusicStage()
	{
		if (isBattleScene(MainSceneManager.getCurrentBuildIndex()) != playingBattleMusic)
		{
			playingBattleMusic = isBattleScene(MainSceneManager.getCurrentBuildIndex());
			if (!playingBattleMusic) loadMenuClip();
			else loadBattleClip();
		}
	}

	private bool isBattleScene(int sceneIndex)
	{
		if (sceneIndex > 5) return true;
		else return false;
	}

	/*
     * gradually lowers the volume to zero
     * then pauses the music to play new one
     */
	public void muteSlowly(float speed = 0.35f)
	{
		fadeFactor = speed;
		muting = true;
		raising = false;
		StartCoroutine(muteRoutine(speed));
	}

	/*
     * gradually raises the volume to opt value
     */
	public void raiseSlowly(float speed = 0.1f)
	{
		fadeFactor = speed;
		if (!raising)
		{
			raising = true;
			StartCoroutine(raiseRoutine());
		}
	}

	private IEnumerator muteRoutine(float speed) {
		while (musicSource.volume > 0 && muting) {
			musicSource.volume -= Time.unscaledDeltaTime * getDesiredAudioSourceVolume() * speed;
			yield return null;
		}
		muting = false;
	}

	private IEnumerator raiseRoutine()
	{
		while (muting) yield return null;
		checkMusicStage();
		while (musicSource.volume < getDesiredAudioSourceVolume() && raising)
		{
			musicSource.volume += Time.unscaledDeltaTime * getDesiredAudioSourceVolume() * fadeFactor;
			yield return null;
		}
		raising = false;
	}

	private float getDesiredAudioSourceVolume() {
		return getVolume() * MAX_MUSIC_VOLUME;
	}

	/*
     * Sets the music volume to <volume>.
     * 
     * @param volume: the volume
     */
	public void setVolume(float volume)
	{
		PlayerPrefs.SetFloat("musicVolume", volume);
		musicSource.volume = getDesiredAudioSourceVolume();
	}

	/*
     * @returns the current music volume
     */
	public float getVolume()
	{
		return PlayerPrefs.GetFloat("musicVolume", 0.5f);
	}

}
