using UnityEngine;

/// <summary>
/// Persistent menu audio singleton surviving scene loads.
/// </summary>
public class MenuSoundManager : MonoBehaviour
{
    private static MenuSoundManager instance = null;
    public static MenuSoundManager Instance
    {
        // With no instance this constructs a MonoBehaviour with new, which Unity does not attach
        // to any GameObject.
        get { return instance == null ? new MenuSoundManager() : instance; }
    }

    public AudioSource efxSource;
    public AudioSource musicSource;
    public AudioClip menuSound, themeSound;


    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        // Also runs on a duplicate that was just marked for destruction.
        DontDestroyOnLoad(this.gameObject);
    }

    public void PlayClip(AudioClip clip)
    {
        efxSource.PlayOneShot(clip);
    }

    public void PlayMusic()
    {
        musicSource.Play();
    }

}
