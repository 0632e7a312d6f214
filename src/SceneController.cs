/*
 * Central per-scene hub. The first instance registers itself statically in Awake, later instances
 * destroy their object, and other scripts reach pools, UI and the player through Instance. On
 * start it finds the player, canvases, UI images and companion components by tag, by type or on
 * its own object. It then resets the player's health, hooks level failure to the player's death,
 * and prepares difficulty, missions and the weapon UI. Each frame it hands the player to the ammo
 * controller's checks; score changes refresh the health bar and ammo text, and winning unlocks the
 * next level and saves.
 */
using System;
using System.Collections;
using UnityEngine;
using BTAI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class SceneController : MonoBehaviour
{
    public enum levelState
    {
        levelWon,
        levelFailed,
        levelIsPlaying,
    }

    /// <summary>
    /// Set by the first Awake; later copies destroy themselves instead of replacing it.
    /// </summary>
    private static SceneController instance = null;

    public levelState currentLevelState = levelState.levelIsPlaying;

    public AmmoController _ammoController;
    public DifficultyController _difficulty;
    public PoolObject _enemyPartsPool;
    public PoolObject _FirePilePartsPool;
    public PoolObject _playerFlamePool;
    public PoolObject _playerShellShootgunPool;
    public PoolObject _playerShellPistolPool;

    public PoolObject _garbagePool;

    public PoolObject _blockPartsPool;

    public EnemySpawnController _enemySpawnController;
    public PoolObject _bloodPool1;
    public PoolObject _bloodPool2;
    public PoolObject _explodePool1;
    public PoolObject _explodePool2;
    public WeaponSystem _weaponSystem;
    
    public MissionsManager _missionManager;

    public int score;
    public Image healthUI;
    public Canvas canvasUI;
    public Canvas WinCanvas;
    public Canvas LooseCanvas;
    public BulletPool playerBulletPool;
    public CameraEffect _cameraEffect;

    public LootPool _lootPool;
    public EnemyPool _enemyPool;

    public MyPlayerController _playerController;
    /// <summary>
    /// Seconds between the player's death and the lose screen appearing.
    /// </summary>
    public float timeBeforeLevelFaild;

    public int Score
    {
        get { return score; }
        // Every score change redraws the UI, including each single step added by addScoreOneByOne.
        set
        {
            score = value;
            UpdateUI();
        }
    }

    public static SceneController Instance
    {
        get { return instance == null ? new SceneController() : instance; }
    }

    public Text ammoText;
    public int totalItemsInScene;

    private void Start()
    {
        onStartLevel();
    }

    private void Failed()
    {
        // The coroutine is started by name, so renaming LevelIsFailed means it is no longer found.
        StartCoroutine("LevelIsFailed");
    }

    public void onStartLevel()
    {
        Time.timeScale = 1;
        // If no object carries the tag, the lookup returns null and the GetComponent call that
        // follows throws, so the scene needs AmmoText, Health, CanvasUI and AmmoImage objects.
        ammoText = GameObject.FindGameObjectWithTag("AmmoText")
            .GetComponent<Text>();
        _playerController = FindObjectOfType<MyPlayerController>();
        _playerController.Health = 100;
        // Needs the player found just above; from then on, the player's OnDead event starts the
        // failure coroutine.
        _playerController.OnDead += Failed;
        WinCanvas = FindObjectOfType<WinCanvasMenu>().GetComponent<Canvas>();
        LooseCanvas = FindObjectOfType<LooseCanvasMenu>().GetComponent<Canvas>();
        _ammoController = GetComponent<AmmoController>();
        _cameraEffect = Camera.main.GetComponent<CameraEffect>();
        healthUI = GameObject.FindGameObjectWithTag("Health").GetComponent<Image>();
        playerBulletPool = GetComponent<BulletPool>();
        canvasUI = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
        _lootPool = FindObjectOfType<LootPool>();
        _difficulty = GetComponent<DifficultyController>();
        if (_difficulty == null)
        {
            Debug.Log("difficulty  = null");
        }
        else
        {
            _difficulty.ApplyDifficultySettings();
        }

        AmmoController.CanSpawnItem(CollectibleController.CollectibleType.ammo);
        AmmoController.CanSpawnItem(CollectibleController.CollectibleType.heath);

        _missionManager = GetComponent<MissionsManager>();
        _missionManager.SetMissionText();
        _weaponSystem.InitBullets();
        _weaponSystem.AmmoUI = GameObject.FindGameObjectWithTag("AmmoImage").GetComponent<Image>();
        WeaponSystem.SetImageAmmoUI(_weaponSystem.AmmoUI);
        // Runs last because it reads the player's health and weapon and the ammo text found above.
        UpdateUI();
    }

    private void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }

    void Update()
    {
        _ammoController.CheckAmmoState(_playerController);
        _ammoController.CheckHealtState(_playerController);
    }

    public void OnStateChange(levelState newState)
    {
        // Repeating the current state is ignored; otherwise the new state is only recorded.
        if (newState == currentLevelState)
            return;
        switch (newState)
        {
            case levelState.levelIsPlaying:
                break;
            case levelState.levelWon:
                break;
            case levelState.levelFailed:
                break;
            default:
                break;
        }

        currentLevelState = newState;
    }

    public IEnumerator LevelIsFailed()
    {
        // WaitForSeconds uses scaled time, so this delay stretches if Time.timeScale is lowered;
        // onStartLevel sets it back to 1.
        yield return new WaitForSeconds(timeBeforeLevelFaild);
        LooseCanvas.enabled = true;
        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.looseSound);
        advertController.ShowBanner();
    }

    public void LevelIsWon()
    {
        advertController.ShowBanner();
        WinCanvas.enabled = true;
        // Unlocks the level after the current one, keeping a higher level already reached, then
        // saves.
        GameManager.Instance.max_level = Mathf.Max(GameManager.Instance.max_level, GameManager.Instance.level + 1);
        // After levels 2, 5 and 8, an interstitial also plays on top of the banner.
        if (GameManager.Instance.level == 2 || GameManager.Instance.level == 5 || GameManager.Instance.level == 8)
        {
            advertController.ShowInterstitial();
        }
        // Saving happens after max_level is raised, so the unlock is persisted.
        SaveLoad.Save();
    }

    public void AddScore(int value)
    {
        // Everything but 3 is added at once and the coroutine adds the last 3 one by one. For
        // example, AddScore(10) gives +7 now, then +1 three times 0.01 s apart, while AddScore(1)
        // first lowers the score by 2.
        Score += value - 3;
        StartCoroutine("addScoreOneByOne",3);
    }

    public void UpdateUI()
    {
        if (healthUI)
        {
            // Health is treated as 0 to 100: a health of 75 fills the bar to 0.75.
            healthUI.fillAmount = (_playerController.Health * 0.01f);
        }

        // Shows rounds in the cartridge, then the reserve, as in "6/ 24".
        ammoText.text = _playerController._weapon.bulletsInCartridge + "/ " + _playerController._weapon.bulletsInBuffel;
    }

    private IEnumerator addScoreOneByOne(int value)
    {
        // Each increment goes through Score, so the UI updates after every step.
        for (int i = 0; i < value; i++)
        {
            yield return new WaitForSeconds(0.01f);
            Score++;
        }
    }
}
