/*
 * Difficulty selection menu. Both setters cast an integer from the UI to
 * GameManager.LevelsOfDifficulty and store it. The in-game setter then replays through
 * MenuInGame.Replay, and the main-menu setter loads the Story scene. SetText shows the current
 * difficulty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelOfDifficultyMenu : MenuInGame
{
    public Text _text;

    public void SetLevelOfDifficulty(int difficalty)
    {
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
        // The int is cast without a range check, so it follows the enum's member values.
        GameManager.Instance.currentLevelOfDDifficult = (GameManager.LevelsOfDifficulty)difficalty;
        Replay();
    }

    public void SetLevelOfDifficultyMainMenu(int difficalty)
    {
        MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
        GameManager.Instance.currentLevelOfDDifficult = (GameManager.LevelsOfDifficulty)difficalty;
        SceneManager.LoadScene("Story");
    }

    public void SetText()
    {
        // Display names differ from enum names: easy shows Normal, medium shows Hard, hard shows
        // Legend; any other value leaves the text unchanged.
        switch (GameManager.Instance.currentLevelOfDDifficult)
        {
            case GameManager.LevelsOfDifficulty.easy:
                {
                    _text.text = "Current level of difficulty: Normal";
                }
                break;
            case GameManager.LevelsOfDifficulty.medium:
                {
                    _text.text = "Current level of difficulty: Hard";
                }
                break;
            case GameManager.LevelsOfDifficulty.hard:
                {
                    _text.text = "Current level of difficulty: Legend";
                }
                break;
        }
    }

}
