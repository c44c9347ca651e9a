/*
 * Holds the game's sound effect and music sources and applies two volume levels to them. Start
 * reads both levels from PlayerPrefs, defaulting to 0.5. The change methods save a new level and
 * apply it at once, while the Set methods only apply it. The static instance gives other scripts
 * access to this component.
 */
using UnityEngine;

public class SoundsController: MonoBehaviour {

    public AudioSource goal;
    public AudioSource kick;
    public AudioSource firekick;
    public AudioSource shtanga;
    public AudioSource click;

    public AudioSource mainBg;
    public AudioSource menuMusicBg;

    /// <summary>
    /// Filled in Start from the AudioSource on this same GameObject, so it gets the music volume
    /// too.
    /// </summary>
    protected AudioSource music;

    public static SoundsController instance;

    void Awake() {
        // Assigned in Awake so it is set before other scripts' Start methods run. A later instance
        // replaces an earlier one.
        instance = this;
    }

	// Use this for initialization
    void Start() {
        music = gameObject.GetComponent<AudioSource>();
        float soundVolume = PlayerPrefs.GetFloat("SoundVolume", 0.5f);
        float musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
        SetSoundsVolume(soundVolume);
        SetMusicVolume(musicVolume);
	}
	
	// Update is called once per frame
    void Update() {
	
	}

    public void StopMain() {
        mainBg.Stop();
    }

    /// <summary>
    /// Saves the value before applying it, so it is also used the next time Start reads it.
    /// </summary>
    public void SoundVolumeChange(float v) {
        PlayerPrefs.SetFloat("SoundVolume", v);
        SetSoundsVolume(v);
    }

    public void MusicVolumeChange(float v) {
        PlayerPrefs.SetFloat("MusicVolume", v);
        SetMusicVolume(v);
    }

    /// <summary>
    /// Each source is checked for null, so unassigned sources in the Inspector are skipped instead
    /// of throwing.
    /// </summary>
    public void SetSoundsVolume(float v) {
        if(goal != null)
            goal.volume = v;
        if (kick != null)
            kick.volume = v;
        if(firekick != null)
            firekick.volume = v;
        if(click != null)
            click.volume = v;
    }

    public void SetMusicVolume(float v) {
        if(mainBg != null)
            mainBg.volume = v;
        if(menuMusicBg != null)
            menuMusicBg.volume = v;
        if(music != null)
            music.volume = v;
    }
}
