/*
 * Static helpers that move progress between GameManager.Instance and PlayerPrefs: current and
 * highest level, difficulty, and per-level completion flags.
 */
using UnityEngine;

public class SaveLoad : MonoBehaviour
{
    public static void Save()
    {
        PlayerPrefs.SetInt("currentLevel", GameManager.Instance.level);
        // The stored max_level only ever rises: a stored 5 stays when GameManager holds 3, and
        // becomes 7 when it holds 7.
        if (PlayerPrefs.HasKey("max_level"))
        {
            if (PlayerPrefs.GetInt("max_level") < GameManager.Instance.max_level)
            {
                PlayerPrefs.SetInt("max_level", GameManager.Instance.max_level);
            }
        }
        else
        {
            PlayerPrefs.SetInt("max_level", GameManager.Instance.max_level);
        }

        PlayerPrefs.SetInt("difficultLevel", (int)GameManager.Instance.currentLevelOfDDifficult);
    }

    public static void Load()
    {
        if (PlayerPrefs.HasKey("max_level"))
        {
            GameManager.Instance.max_level = PlayerPrefs.GetInt("max_level");
        }
        else
        {
            GameManager.Instance.max_level = 0;
        }
        // level always restarts at 0 here; the stored currentLevel is not read back.
        GameManager.Instance.level = 0;

        // Without a saved difficulty, the value already in GameManager is left unchanged.
        if (PlayerPrefs.HasKey("difficultLevel"))
        {
            GameManager.Instance.currentLevelOfDDifficult = (GameManager.LevelsOfDifficulty)PlayerPrefs.GetInt("difficultLevel");
        }
    }

    /// <summary>
    /// The saved difficulty survives a new game.
    /// </summary>
    public static void ClearForNewGame()
    {
        for (int i = 0; i < 12; i++)
        {
            PlayerPrefs.DeleteKey("level_persent_" + i);
        }

        PlayerPrefs.DeleteKey("max_level");
        GameManager.Instance.max_level = 0;

        PlayerPrefs.DeleteKey("currentLevel");
        GameManager.Instance.level = 0;
    }

    public static void GetMaxLevel()
    {
        // PlayerPrefs.GetInt gives 0 when the key is missing.
        GameManager.Instance.max_level = PlayerPrefs.GetInt("max_level");
    }

    public static void SaveLevel()
    {
        PlayerPrefs.SetInt("level" + GameManager.Instance.level, 1);
    }

    public static void DeleLevel()
    {
        // Deletes keys level1 through level10; a level0 key written by SaveLevel at level 0 is
        // left in place.
        for (int i = 0; i < 10; i++)
        {
            if (PlayerPrefs.HasKey("level" + (i + 1)))
            {
                PlayerPrefs.DeleteKey("level" + (i + 1));
            }
        }
    }
}
