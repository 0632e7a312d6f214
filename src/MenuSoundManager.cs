/*
 * Menu audio singleton that persists across scenes, with an effects source for one-shot clips and
 * a music source.
 */
using UnityEngine;

public class MenuSoundManager : MonoBehaviour
{
    private static MenuSoundManager instance = null;
    public static MenuSoundManager Instance
    {
        // Before its Awake has run, the scene's own manager is found and kept.
        get { return instance == null ? instance = FindObjectOfType<MenuSoundManager>() : instance; }
    }

    public AudioSource efxSource;
    public AudioSource musicSource;
    public AudioClip menuSound, themeSound;


    private void Awake()
    {
        // A copy other than the stored instance is destroyed, which keeps one manager across scene
        // loads.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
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
