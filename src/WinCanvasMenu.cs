/*
 * Advances GameManager's level counter by one, then calls the inherited GoLevels.
 */
using UnityEngine;

public class WinCanvasMenu : MenuInGame
{
    public void OnNextLevel()
    {
        GameManager.Instance.level++;

        GoLevels();
    }
}
