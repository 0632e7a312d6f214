using System;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game's singletons are static: one world at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared by the tests: a clean world with the example's scenes, loaded as the game loads them.
/// </summary>
static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    /// <summary>Clears the world, the saves and the ad SDK's memory.</summary>
    public static void Fresh()
    {
        Game.Reset();
        Appodeal.initializedTypes = 0;
        Appodeal.bannerShown = false;
        Appodeal.interstitialsShown = 0;
        Appodeal.resumeCount = 0;
    }

    public static void Load(string scene, int frames = 2)
    {
        SceneManager.LoadScene(scene);
        Game.Frame(frames);
    }

    public static void Menu()
    {
        Fresh();
        Load("MainMenu");
    }

    /// <summary>A level loaded from the main menu on a difficulty, with the spawner off unless asked.</summary>
    public static SceneController Level(int level = 0, GameManager.LevelsOfDifficulty difficulty = GameManager.LevelsOfDifficulty.easy, bool zombies = false)
    {
        Menu();
        GameManager.Instance.level = level;
        GameManager.Instance.currentLevelOfDDifficult = difficulty;
        Load(level.ToString());
        SceneController.Instance._enemySpawnController.enabled = zombies;
        return SceneController.Instance;
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static MyPlayerController Player => SceneController.Instance._playerController;
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static bool On(string canvas) => Find<Canvas>(canvas).enabled;
    public static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;
    public static bool Played(string clip) => Host.Sounds.Contains(Scenes.Clip(clip));

    /// <summary>A solid box of the scene, as a level's objects are.</summary>
    public static GameObject Solid(string name, float x, float y, float w = 1, float h = 1, string tag = "Untagged", int layer = 0, bool trigger = false)
    {
        var go = Scenes.Make(name, null, x, y, tag, layer);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return go;
    }

    public static ExplosivesController Barrel(float x, float y) => Thing<ExplosivesController>("Barrel", x, y, b =>
    {
        b.gameObject.AddComponent<BoxCollider2D>();
        b.health_init = 100;
        Scenes.Make("Model", b.transform).AddComponent<Animator>();
    });

    /// <summary>An object made inactive, filled in, then switched on, as a scene file's object is.</summary>
    public static T Thing<T>(string name, float x, float y, Action<T> set) where T : Component, new()
    {
        var go = Scenes.Make(name, null, x, y);
        go.SetActive(false);
        var thing = go.AddComponent<T>();
        set(thing);
        go.SetActive(true);
        return thing;
    }

    /// <summary>A zombie from the pool, placed as the spawner places it.</summary>
    public static ZombieController Zombie(float x, float y = 0, bool climbing = false)
    {
        var zombie = SceneController.Instance._enemyPool.getItem().GetComponent<ZombieController>();
        zombie.transform.position = new Vector3(x, y, 0);
        if (!climbing) zombie.JumpOnTheGround();
        return zombie;
    }
}
