/*
 * Pause menu. Pause shows the canvas and sets the time scale to 0; Continue restores a time scale
 * of 1 and hides the canvas.
 */
using UnityEngine;

public class PopUpMenu : MenuInGame
{
    public Canvas PopUpMenuCanvas;

    

    public void Continue()
    {
        Time.timeScale = 1;

        PopUpMenuCanvas.enabled = false;
    }

    public void Pause()
    {
        PopUpMenuCanvas.enabled = true;

        Time.timeScale = 0;
    }
}
