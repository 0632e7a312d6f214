/*
 * Main menu flow. Start loads saved progress and hides the banner, and in the MainMenu scene it
 * plays the theme and enables Continue only when progress exists. New Game asks for confirmation
 * when progress exists, wipes PlayerPrefs on yes, then opens the difficulty choice. Quit asks
 * first, then saves and quits, and Continue and Help load their scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : BaseMenu
{
    public Canvas LevelOfDifficultyCanvas;
    public Canvas NewGameQuestionCanvas;
    public Canvas QuitGameQuestionCanvas;
    public Button continueButton;

    private void Start()
    {
        SaveLoad.Load();
        advertController.HideBanner();
        LevelOfDifficultyCanvas = FindObjectOfType<LevelOfDifficultyMenu>().GetComponent<Canvas>();
        // Music and the Continue button are handled only when the active scene is MainMenu.
        if (SceneManager.GetActiveScene().name == "MainMenu"){
            MenuSoundManager.Instance.musicSource.clip = MenuSoundManager.Instance.themeSound;
            MenuSoundManager.Instance.PlayMusic();
            if (GameManager.Instance.max_level== 0)
            {
                // Disabling the Button component stops it from responding to clicks.
                continueButton.enabled = false;
            }
            else
            {
                continueButton.enabled = true;
            }
        }
        
    }

    public void StartNewGame()
    {
        // With saved progress the player must confirm first; otherwise the difficulty choice opens
        // directly.
        if (CheckGameProgress())
        {
            NewGameQuestionCanvas.enabled = true;
        }
        else
        {
            LevelOfDifficultyCanvas.enabled = true;
            LevelOfDifficultyMenu _menu = FindObjectOfType<LevelOfDifficultyMenu>();
            _menu.SetText();
        }

        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);

    }

    public bool CheckGameProgress()
    {
        if (GameManager.Instance.max_level>0)
        {
            return true;
        }
        return false;
    }

    public void NewGameYes()
    {
        LevelOfDifficultyMenu _menu = FindObjectOfType<LevelOfDifficultyMenu>();
        _menu.SetText();
        // Deletes every PlayerPrefs key and resets level and max_level in memory, so the new game
        // starts from level 0.
        PlayerPrefs.DeleteAll();
        GameManager.Instance.level = 0;
        GameManager.Instance.max_level = 0;
        LevelOfDifficultyCanvas.enabled = true;
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);

    }

    public void NewGameNo()
    {
        NewGameQuestionCanvas.enabled = false;
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
    }

    public void QuitGameYes()
    {
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
        // Progress is saved before the application quits.
        SaveLoad.Save();
        Application.Quit();
    }

    public void QuitGameNo()
    {
        QuitGameQuestionCanvas.enabled = false;
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
    }

    public void Exit()
    {
        QuitGameQuestionCanvas.enabled = true;
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
    }

    public void Continue()
    {
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
        SceneManager.LoadScene("Levels");
    }

    public void Help()
    {
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
        MenuSoundManager.Instance.musicSource.Stop();
        SceneManager.LoadScene("help");
    }
}
