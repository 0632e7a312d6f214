/*
 * Two menu button handlers: each plays the menu click sound, then loads either the Levels scene or
 * the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryMenu : BaseMenu
{
    public void PressYes()
    {
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
        SceneManager.LoadScene("Levels");
    }
    public void PressNo()
    {
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
        SceneManager.LoadScene("MainMenu");

    }
}
