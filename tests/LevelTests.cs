/*
 * Drives level select, loading, difficulty setup, the win and loss screens, pause, saves, the
 * sound singletons and ads by clicking named objects and stepping frames, then checks UI text,
 * canvases, PlayerPrefs keys and the ad SDK's recorded counters. Each test starts from a state
 * built by Play (Fresh, Menu or Level) and then moves time only through Game.Frame. A scene asked
 * for by a click shows in Play.Scene only after a frame, since the SceneManager stub's LoadScene
 * takes effect at the end of the frame. GameManager.Instance carries level and difficulty between
 * scenes, and PlayerPrefs carries the saved progress that later scenes read.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
    [Fact]
    public void LevelSelectShowsTheOpenLevelsAndTheBriefing()
    {
        Play.Fresh();
        // max_level 1 is saved before MainMenu loads so that level select reads it: Level1 and
        // Level2 come out white and Level3 gray.
        PlayerPrefs.SetInt("max_level", 1);
        Play.Load("MainMenu");
        Play.Load("Levels");
        for (int i = 1; i <= 3; i++)
        {
            Assert.Equal("Level " + i, Play.Find<GameLevel>("Level" + i).GetComponentInChildren<Text>().text);
            Assert.Equal(i < 3 ? Color.white : Color.gray, Play.Find<Image>("Level" + i).color);
        }

        // A gray level ignores the click: no briefing opens and GameManager.Instance.level stays
        // 0.
        Game.Click("Level3");
        Assert.False(Play.On("MissionCanvas"));
        Assert.Equal(0, GameManager.Instance.level);

        // Level1 maps to level 0. Its briefing shows 3 kills and 2 samples, a rifle drop of "2 x
        // 30", and for the Shootgun drop the text X with the Scenes.Gray sprite.
        Game.Click("Level1");
        Assert.Equal(0, GameManager.Instance.level);
        Assert.True(Play.On("MissionCanvas"));
        Assert.False(Play.On("LevelCanvas"));
        Assert.Equal("3", Play.Text("KillCount"));
        Assert.Equal("2", Play.Text("SampleCount"));
        Assert.Equal("2 x 30", Play.Text("RifleDropCount"));
        Assert.Equal("X", Play.Text("ShootgunDropCount"));
        Assert.Equal(Scenes.Gray, Play.Find<Image>("ShootgunDrop").sprite);
        Assert.Equal(Scenes.AmmoRifle, Play.Find<Image>("RifleDrop").sprite);

        Game.Click("Back");
        Assert.True(Play.On("LevelCanvas"));
        Assert.False(Play.On("MissionCanvas"));

        Game.Click("Level2");
        Assert.Equal("1 x 6", Play.Text("ShootgunDropCount"));
        Assert.Equal(Scenes.AmmoShootgun, Play.Find<Image>("ShootgunDrop").sprite);
        // Music is started first so that the next assertion shows StartMission stopping it. The
        // Loading scene appears only after the frame that follows.
        MenuSoundManager.Instance.PlayMusic();
        Game.Click("StartMission");
        Assert.False(MenuSoundManager.Instance.musicSource.isPlaying);
        Game.Frame();
        Assert.Equal("Loading", Play.Scene);

        // Returning to Levels reopens the briefing of the last chosen level, Level2, whose kill
        // goal is 4.
        Play.Load("Levels");
        Assert.True(Play.On("MissionCanvas"));
        Assert.Equal("4", Play.Text("KillCount"));
    }

    [Fact]
    public void LoadingLoadsTheLevelOrTheFinish()
    {
        Play.Menu();
        Appodeal.bannerShown = true;
        GameManager.Instance.level = 1;
        Play.Load("Loading");
        // Level 1 stays in Loading for at least 40 frames and has loaded the scene named "1" by
        // 60. The banner is hidden on the way.
        Game.Frame(40);
        Assert.Equal("Loading", Play.Scene);
        Game.Frame(20);
        Assert.Equal("1", Play.Scene);
        Assert.False(Appodeal.bannerShown);

        GameManager.Instance.level = 3;
        // With level 3, Loading ends in the Finish scene rather than one named "3".
        Play.Load("Loading", 60);
        Assert.Equal("Finish", Play.Scene);
    }

    [Theory]
    [InlineData(GameManager.LevelsOfDifficulty.easy, 10, 30, 2, 4, 1)]
    [InlineData(GameManager.LevelsOfDifficulty.medium, 15, 40, 3, 6, 2)]
    [InlineData(GameManager.LevelsOfDifficulty.hard, 20, 50, 4, 8, 3)]
    public void TheLevelStartsWithTheMissionsValuesForTheDifficulty(GameManager.LevelsOfDifficulty difficulty, int enemyDamage, int explodeDamage, int maxInit, int maxLimit, int atOnce)
    {
        // Each row gives the expected enemy damage, grenade damage, initial and maximum enemy
        // counts and spawn batch for one difficulty. The minimum enemy speed must equal the
        // mission field for that same difficulty.
        Play.Level(0, difficulty);
        var r = ResourcesController._Instance;
        Assert.Equal((enemyDamage, explodeDamage, maxInit, maxLimit, atOnce), (r.EnemyDamage, r.granadeDamage, r.maxEnemyInit, r.maxEnemyLimit, r.enemySpawnAtOnceCount));
        Mission m = Scenes.Missions[0];
        Vector2 min = difficulty == GameManager.LevelsOfDifficulty.easy ? m.enemyInitMinSpeedEasy : difficulty == GameManager.LevelsOfDifficulty.medium ? m.enemyInitMinSpeedMedium : m.enemyInitMinSpeedHard;
        Assert.Equal((min.x, min.y), (r.enemyMinSpeedX, r.enemyMinSpeedY));
    }

    [Fact]
    public void TheLevelStartsWithItsGoalsAmmoHealthAndWeapons()
    {
        // Level 0 starts with the same goals as its briefing in the first test, 3 kills and 2
        // samples, with full health and only pistol and rifle unlocked. No error may be logged.
        var scene = Play.Level(0);
        Assert.Equal("0/3", Play.Text("KillZombieText"));
        Assert.Equal("0/2", Play.Text("SampleText"));
        Assert.Equal("12/ 24", Play.Text("AmmoText"));
        Assert.Equal(1, Play.Find<Image>("Health").fillAmount);
        Assert.Equal(new[] { Scenes.Pistol, Scenes.Rifle }, scene._weaponSystem._UnblockedPlayerTypes);
        Assert.Empty(Host.Errors);

        // Level 1 adds the Shootgun to the unlocked weapons.
        scene = Play.Level(1);
        Assert.Equal(new[] { Scenes.Pistol, Scenes.Rifle, Scenes.Shootgun }, scene._weaponSystem._UnblockedPlayerTypes);
    }

    [Fact]
    public void WinningOpensTheWinScreenAndUnlocksTheNextLevel()
    {
        // Winning level 1 raises the saved max_level to 2 and shows the banner but no
        // interstitial. NextLevel then sets level 2 and goes to Levels after a frame.
        var scene = Play.Level(1);
        scene.LevelIsWon();
        Assert.True(Play.On("WinCanvas"));
        Assert.Equal(2, PlayerPrefs.GetInt("max_level"));
        Assert.True(Appodeal.bannerShown);
        Assert.Equal(0, Appodeal.interstitialsShown);
        Game.Click("NextLevel");
        Game.Frame();
        Assert.Equal(2, GameManager.Instance.level);
        Assert.Equal("Levels", Play.Scene);

        // The first level played and won again keeps the third open.
        Game.Frame();
        Game.Click("Back");
        Game.Click("Level1");
        Game.Click("StartMission");
        // 60 frames let Loading finish, as in the loading test, so SceneController.Instance
        // belongs to the level when LevelIsWon is called.
        Game.Frame(60);
        SceneController.Instance.LevelIsWon();
        Game.Click("NextLevel");
        Game.Frame(2);
        Assert.Equal(Color.white, Play.Find<Image>("Level3").color);

        scene = Play.Level(2);
        // Winning level 2 shows the first interstitial. After NextLevel, Loading ends in Finish,
        // as level 3 does in the loading test.
        scene.LevelIsWon();
        Assert.Equal(1, Appodeal.interstitialsShown);
        Game.Click("NextLevel");
        Play.Load("Loading", 60);
        Assert.Equal("Finish", Play.Scene);
    }

    [Fact]
    public void LosingOpensTheLossScreenAndItsButtons()
    {
        Play.Level();
        // After 100 damage the loss screen is still hidden at 90 frames and shown by 110, together
        // with the loss sound and the banner.
        Play.Player.TakeDamage(100);
        Game.Frame(90);
        Assert.False(Play.On("LooseCanvas"));
        Game.Frame(20);
        Assert.True(Play.On("LooseCanvas"));
        Assert.True(Play.Played("looseSound"));
        Assert.True(Appodeal.bannerShown);
        // timeScale is forced to 0 so the test shows that Replay sets it back to 1 while going to
        // Loading.
        Time.timeScale = 0;
        Game.Click("Replay");
        Game.Frame();
        Assert.Equal("Loading", Play.Scene);
        Assert.Equal(1, Time.timeScale);

        Play.Level(1);
        // ExitToMenu resets GameManager.Instance.level to 0 but saves the level just left, 1, as
        // currentLevel.
        Game.Click("ExitToMenu");
        Game.Frame();
        Assert.Equal("MainMenu", Play.Scene);
        Assert.Equal(0, GameManager.Instance.level);
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));

        Play.Level(1);
        Game.Click("ToLevels");
        Game.Frame();
        Assert.Equal("Levels", Play.Scene);
    }

    [Fact]
    public void PauseStopsTimeUntilContinue()
    {
        Play.Level();
        var player = Play.Player;
        Game.Click("Pause");
        Assert.True(Play.On("PopUpMenu"));
        // Time.time is read after pausing so it can be compared after 20 paused frames.
        float time = Time.time;
        // The Invoke due after 0.1 s and the held Forward touch have no effect while paused: time
        // does not advance, the flag stays true and the player does not move.
        player.Invoke("SetCommentWasShown", 0.1f);
        player.commentWasShown = true;
        Game.Touch("Forward", true);
        Game.Frame(20);
        Assert.Equal(time, Time.time);
        Assert.True(player.commentWasShown);
        Game.Click("PopUpContinue");
        Assert.False(Play.On("PopUpMenu"));
        // After Continue, 20 frames of 0.02 s give 0.4 s, which is past the 0.1 s delay, so the
        // flag is cleared and the player has moved beyond x 1.
        Game.Frame(20);
        Assert.False(player.commentWasShown);
        Assert.True(player.transform.position.x > 1);

        GameManager.Instance.OnStateChange(GameSates.Pause);
        Assert.Equal(0, Time.timeScale);
        GameManager.Instance.OnStateChange(GameSates.Play);
        Assert.Equal(1, Time.timeScale);
        // With 0.5 set before each call, Play leaves the 0.5 set just before it rather than
        // forcing 1.
        Time.timeScale = 0.5f;
        GameManager.Instance.OnStateChange(GameSates.Pause);
        Time.timeScale = 0.5f;
        GameManager.Instance.OnStateChange(GameSates.Play);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void SavesKeepTheHighestLevel()
    {
        Play.Menu();
        var gm = GameManager.Instance;
        gm.max_level = 3;
        gm.level = 2;
        // Saving 3 and then 1 still leaves max_level 3, while currentLevel takes whatever level is
        // at the time.
        SaveLoad.Save();
        gm.max_level = 1;
        SaveLoad.Save();
        Assert.Equal(3, PlayerPrefs.GetInt("max_level"));
        Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
        // Load reads back max_level 3 but leaves level 0, not the saved currentLevel 2.
        // GetMaxLevel also restores 3.
        SaveLoad.Load();
        Assert.Equal((3, 0), (gm.max_level, gm.level));
        gm.max_level = 0;
        SaveLoad.GetMaxLevel();
        Assert.Equal(3, gm.max_level);

        gm.level = 0;
        // SaveLevel writes keys named "level" plus the number, here level0 and level4. DeleLevel,
        // called while level is 4, removes level4 and keeps level0.
        SaveLoad.SaveLevel();
        gm.level = 4;
        SaveLoad.SaveLevel();
        SaveLoad.DeleLevel();
        Assert.True(PlayerPrefs.HasKey("level0"));
        Assert.False(PlayerPrefs.HasKey("level4"));

        // ClearForNewGame removes per-level percent keys along with max_level and currentLevel,
        // and zeroes both counters.
        PlayerPrefs.SetInt("level_persent_3", 50);
        SaveLoad.ClearForNewGame();
        Assert.False(PlayerPrefs.HasKey("level_persent_3") || PlayerPrefs.HasKey("max_level") || PlayerPrefs.HasKey("currentLevel"));
        Assert.Equal((0, 0), (gm.max_level, gm.level));
    }

    [Fact]
    public void LoadingNextLevelMarksTheLevelAndLoadsTheMission()
    {
        Play.Menu();
        var gm = GameManager.Instance;
        gm.level = 1;
        gm.max_level = 1;
        AudioListener.pause = true;
        // From level 1, LoadingNextLevel marks level1, moves level and max_level to 2, saves
        // max_level, unpauses audio and loads the mission scene after a frame.
        gm.LoadingNextLevel();
        Assert.True(PlayerPrefs.HasKey("level1"));
        Assert.Equal((2, 2), (gm.level, gm.max_level));
        Assert.Equal(2, PlayerPrefs.GetInt("max_level"));
        Assert.False(AudioListener.pause);
        Game.Frame();
        Assert.Equal("mission", Play.Scene);

        // Finishing an earlier level again keeps max_level.
        gm.level = 0;
        gm.LoadingNextLevel();
        Assert.Equal((1, 2), (gm.level, gm.max_level));
    }

    [Fact]
    public void MusicSettingsAndTheSoundSingletons()
    {
        Play.Fresh();
        // With MusicOn saved as 0, MainMenu starts with music off. After Play.Menu, music is on
        // and SaveSettings writes 1.
        PlayerPrefs.SetInt("MusicOn", 0);
        Play.Load("MainMenu");
        Assert.False(SoundManager.Instance.MusicOn || SoundManager.Instance.musicSource.isPlaying);
        Play.Menu();
        var sound = SoundManager.Instance;
        Assert.True(sound.MusicOn);
        Assert.True(sound.musicSource.isPlaying);
        sound.SaveSettings();
        Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));

        var menuSound = MenuSoundManager.Instance;
        // Going to Levels and back keeps the same sound managers and exactly one GameManager,
        // SoundManager and MenuSoundManager.
        Play.Load("Levels");
        Play.Load("MainMenu");
        Assert.Same(sound, SoundManager.Instance);
        Assert.Same(menuSound, MenuSoundManager.Instance);
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
        Assert.Single(Object.FindObjectsOfType<MenuSoundManager>());
        Assert.Single(Object.FindObjectsOfType<GameManager>());
    }

    [Fact]
    public void AdsFollowGameManagerAndTheSdk()
    {
        Play.Menu();
        // The menu initializes the SDK for interstitials and banners. Losing focus does not resume
        // it, and regaining focus resumes it once.
        Assert.Equal(Appodeal.INTERSTITIAL | Appodeal.BANNER, Appodeal.initializedTypes);
        advertController.ShowBanner();
        Assert.True(Appodeal.bannerShown);
        advertController.HideBanner();
        Assert.False(Appodeal.bannerShown);
        advertController.ShowInterstitial();
        Assert.Equal(1, Appodeal.interstitialsShown);
        Host.Focus(false);
        Assert.Equal(0, Appodeal.resumeCount);
        Host.Focus(true);
        Assert.Equal(1, Appodeal.resumeCount);

        // With AdIsWorking false, reloading MainMenu initializes nothing and ShowInterstitial adds
        // no interstitial. A later focus inside a level leaves resumeCount at 1.
        Appodeal.initializedTypes = 0;
        GameManager.Instance.AdIsWorking = false;
        Play.Load("MainMenu");
        Assert.Equal(0, Appodeal.initializedTypes);
        advertController.ShowInterstitial();
        Assert.Equal(1, Appodeal.interstitialsShown);

        Play.Level();
        Host.Focus(true);
        Assert.Equal(1, Appodeal.resumeCount);
    }
}
