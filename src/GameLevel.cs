/*
 * Level-select button. Start marks it open or locked against GameManager.max_level, colours its
 * Image and sets its label, and StartLevel hands an open level to LevelsController.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLevel : MonoBehaviour
{
    public Color LevelOnColor;
    public Color LevelOffColor;

    Button btn;

    public int IndexOfLevel = 0;
    public bool LevelIsOpen = false;
    public string LevelName;


    private void Start()
    {
        CheckIfLevelIsOpen();
        // Labels are 1-based: IndexOfLevel 0 shows "Level 1".
        GetComponentInChildren<Text>().text = "Level " + (IndexOfLevel+1).ToString();
    }

    public void CheckIfLevelIsOpen()
    {
        // Levels up to and including max_level are open; with max_level 2, indexes 0 to 2 are
        // open.
        if (IndexOfLevel<= GameManager.Instance.max_level)
        {
            LevelIsOpen = true;
            ChangeColor(LevelOnColor);
        }
        else
        {
            LevelIsOpen = false;
            ChangeColor(LevelOffColor);
        }
    }

    public void ChangeColor(Color color)
    {
        GetComponent<Image>().color = color;
    }

    public void StartLevel()
    {
        // Clicks on locked levels do nothing.
        if (LevelIsOpen)
        {
            MenuSoundManager.Instance.PlayClip(MenuSoundManager.Instance.menuSound);
            GameManager.Instance.level = IndexOfLevel;
            FindObjectOfType<LevelsController>().SetUpLevel();
        }
    }

}
