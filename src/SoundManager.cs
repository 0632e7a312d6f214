/*
 * A persistent sound manager: the first instance survives scene loads, loads the saved music
 * setting and starts or stops the music source to match, while later copies destroy themselves.
 * Effects play on efxSource, either replacing its clip or overlapping as one-shots, and the music
 * flag is stored in PlayerPrefs as 1 or 0.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    private static SoundManager instance = null;

    public AudioSource efxSource;                   
    public AudioSource musicSource;
    public AudioSource effectSource;
    public AudioClip menuSound;

    private bool musicOn;
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Before its Awake has run, the scene's own manager is found and kept.
                instance = FindObjectOfType<SoundManager>();
            }
            // Still null when no SoundManager exists in the scene.
            return instance;
        }
    }

    /// <summary>
    /// Setting MusicOn neither saves nor changes playback; call SaveSettings and CheckSoundSettings
    /// after changing it.
    /// </summary>
    public bool MusicOn
    {
        get
        {
            return musicOn;
        }
        set
        {
            musicOn = value;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            // The kept instance applies the saved music setting once, when the game starts.
            LoadSettings();
        }
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Replaces and restarts efxSource's clip, cutting off what it was playing; PlayOneShot below
    /// layers clips instead.
    /// </summary>
    public void PlaySingle(AudioClip clip)
    {
        efxSource.clip = clip;
        efxSource.Play();
    }

    public void PlayOneShot(AudioClip clip)
    {
        efxSource.PlayOneShot(clip);
    }

    public void PlayFailedLevel()
    {
       
    }

    public void PlayEnviromentEffect()
    {
      
    }

    public void SaveSettings()
    {
        PlayerPrefs.SetInt("MusicOn", (MusicOn == true) ? 1 : 0);
    }

    public void LoadSettings()
    {
        if (PlayerPrefs.HasKey("MusicOn"))
        {
            int savedMusicOn = PlayerPrefs.GetInt("MusicOn");

            // Only a stored 1 means on; any other stored value means off, and a missing key means
            // on.
            if(savedMusicOn == 1)
            {
                MusicOn = true;
            }
            else
            {
                MusicOn = false;
            }
        }
        else
        {
            MusicOn = true;
        }
        CheckSoundSettings();
    }

    public void CheckSoundSettings()
    {
        if (MusicOn == true)
        {
            musicSource.Play();
        }
        else
        {
            musicSource.Stop();
        }
    }
}
