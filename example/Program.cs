using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: plays the Unity host's part and goes through the game as a player would, printing what
/// the screen shows after each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Step("The main menu opens", 2);
        Game.Click("NewGameButton");
        Step("New game: the difficulty picker", 1);
        Game.Click("Normal");
        Step("Normal difficulty chosen: the story", 2);
        Game.Click("StoryYes");
        Step("Level select", 2);
        Game.Click("Level1");
        Step("The first level's briefing", 1);
        Game.Click("StartMission");
        Step("Loading", 2);
        Step("The level starts", 60);
        Game.Touch("Forward", true);
        Step("Walking right, past the first sample", 70);
        Game.Touch("Forward", false);
        Host.Press(KeyCode.Space);
        Step("Jump", 10);
        Host.Release(KeyCode.Space);
        Step("Landed", 60);
        Game.Touch("Attack", true);
        Step("Firing", 50);
        Game.Touch("Attack", false);
        Game.Click("ChangeWeapon");
        Step("Switched weapon", 2);
        for (int i = 0; i < 50 && Object.FindObjectsOfType<ZombieController>().Length == 0; i++) Game.Frame(10);
        Step("A zombie has spawned", 1);
    }

    static void Step(string what, int frames)
    {
        Game.Frame(frames);
        Console.WriteLine($"== {what}  [scene {SceneManager.GetActiveScene().name}, t={Time.time:0.00}s]");
        foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>().Where(c => c.enabled))
        {
            var texts = Object.FindObjectsOfType<Text>().Where(t => t.GetComponentInParent<Canvas>() == canvas && t.text != "").Select(t => t.name + ": " + t.text);
            Console.WriteLine($"   {canvas.name} | {string.Join(" | ", texts)}");
        }
        SceneController scene = Object.FindObjectOfType<SceneController>();
        if (scene != null && scene._playerController != null)
        {
            MyPlayerController player = scene._playerController;
            Console.WriteLine($"   HUD: health {scene.healthUI.fillAmount * 100:0}, ammo {scene.ammoText.text} ({MyPlayerController.weaponType}), " +
                $"kills {scene._missionManager.killZombieCountScreen.text}, samples {scene._missionManager.collectExamplesCountScreen.text}");
            Console.WriteLine($"   player at {player.transform.position}, zombies alive {Object.FindObjectsOfType<ZombieController>().Length}");
        }
    }
}
