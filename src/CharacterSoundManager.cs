using UnityEngine;

/// <summary>
/// The player's own sources: single sounds such as shots and reloads, and effects such as steps.
/// </summary>
public class CharacterSoundManager : MonoBehaviour
{
    public AudioSource CharacterSource;
    public AudioSource CharacterEffectSource;

    public void PlaySingle(AudioClip clip)
    {
        CharacterSource.clip = clip;
        CharacterSource.Play();
    }

    public void PlayEffect(AudioClip clip)
    {
        CharacterEffectSource.clip = clip;
        CharacterEffectSource.Play();
    }
}
