/*
 * In-game menu with MenuInGame's actions that can also open the difficulty canvas and refresh its
 * text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LooseCanvasMenu : MenuInGame
{
    public Canvas LevelOfDifficaltyCanvas;

    private void Start()
    {
        // Needs a LevelOfDifficultyMenu in the scene; its Canvas is cached for
        // OnChangeLevelOfDifficalt.
        LevelOfDifficaltyCanvas = FindObjectOfType<LevelOfDifficultyMenu>().GetComponent<Canvas>();
    }

    public void OnChangeLevelOfDifficalt()
    {
        LevelOfDifficaltyCanvas.enabled = true;
        LevelOfDifficultyMenu _menu = FindObjectOfType<LevelOfDifficultyMenu>();
        _menu.SetText();
    }

}
