/*
 * In-game menu actions for replay, exit to the main menu and level select. Each one restores
 * Time.timeScale to 1 before loading, since it persists across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuInGame : BaseMenu
{
    public virtual void Replay()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Loading");
    }

    public virtual void Exit()
    {
        Time.timeScale = 1f;
        SaveLoad.Save();
        // Level 0 stops LevelsController from opening a mission briefing on its next Start.
        GameManager.Instance.level = 0;
        SceneManager.LoadScene("MainMenu");
    }

    public virtual void GoLevels()
    {
        Time.timeScale = 1f;
        SaveLoad.Save();
        // Past the last level, Loading is used, and it then loads Finish.
        if (GameManager.Instance.level > GameManager.Instance.LevelCount)
        {
            SceneManager.LoadScene("Loading");
        }
        else
        {
            SceneManager.LoadScene("Levels");
        }
    }
}
