/*
 * A persistent game manager holding difficulty, level progress, missions and game state; Awake
 * keeps the first instance across scene loads and destroys later copies. Start disables vSync,
 * applies the frame-rate target and loads saved progress, and LoadingNextLevel saves the finished
 * level and reloads the mission scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public int LevelCount;
    public enum LevelsOfDifficulty
    {
        easy,
        medium,
        hard
    }

    public LevelsOfDifficulty currentLevelOfDDifficult;
  
    public int level;
    public int max_level;

    public bool InvisibleForEnemy = false;
    public bool Undying = false;

    public int engLanguage;
    public bool AdIsWorking;
    public AudioClip mainThemeClip;
    private static GameManager instance = null;


    public int target;
 

    public List<Mission> _missionList = new List<Mission>();

    public GameSates currentGameState = GameSates.Idle;
    public GameSates previousGameState = GameSates.Idle;

    /// <summary>
    /// level indexes _missionList directly, so it must lie between 0 and Count - 1.
    /// </summary>
    public Mission GetCurrentMission()
    {
        return _missionList[level];
    }


    /// <summary>
    /// Until Awake has stored an instance, this returns a new, unregistered GameManager on each
    /// read, so values set through it then are not kept.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                return new GameManager();
            }
            return instance;
        }
    }


    void Start () {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = target;
        SaveLoad.Load();
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        OnStateChange(currentGameState);
    }

    /// <summary>
    /// Only a different state acts: Pause sets timeScale to 0, Play restores 1 when time is frozen,
    /// and any other state is just recorded.
    /// </summary>
    public void OnStateChange(GameSates newState)
    {
        if (newState == currentGameState)
            return;

        switch (newState)
        {
            case GameSates.Pause:
                OnGamePause();
                break;
            case GameSates.Play:
                OnGamePlay();
                break;
        }

        currentGameState = newState;
    }

    void OnGamePause()
    {
        Time.timeScale = 0f;
    }

    void OnGamePlay()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1.0f;
        }
    }

    public void LoadingNextLevel()
    {
        if(AudioListener.pause == true)
        {
            AudioListener.pause = false;
        }
        SaveLoad.SaveLevel();
        // Unlocks the level after the finished one, keeping a higher level already reached.
        max_level = Mathf.Max(max_level, level + 1);
        // SaveLevel above marks the level just finished before this increment; e.g. level 2 with
        // max_level 2 gives max_level 3 and level 3, which Save then writes.
        level++;
        SaveLoad.Save();
        SceneManager.LoadScene("mission");
    }
}
