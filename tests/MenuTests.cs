/*
 * Checks the main menu flows by setting PlayerPrefs before MainMenu loads, clicking named buttons
 * and checking canvases, scenes and GameManager.Instance. Covered are the menu with and without
 * saved progress, the new-game question and difficulty picker, the story choice, and the continue,
 * help and quit buttons.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    [Fact]
    public void MainMenuOpensWithNothingSaved()
    {
        // With nothing saved, the Continue button is disabled, the theme plays, and no banner or
        // logged error appears.
        Play.Menu();
        Assert.False(Play.Find<Button>("ContinueButton").enabled);
        Assert.True(MenuSoundManager.Instance.musicSource.isPlaying);
        Assert.Equal(Scenes.Clip("theme"), MenuSoundManager.Instance.musicSource.clip);
        Assert.False(Appodeal.bannerShown);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MainMenuLoadsTheSavedProgress()
    {
        Play.Fresh();
        // Saved max_level 2 and difficultLevel 1 are read into GameManager, with 1 coming out as
        // medium. The saved currentLevel 2 is not: level stays 0.
        PlayerPrefs.SetInt("max_level", 2);
        PlayerPrefs.SetInt("difficultLevel", 1);
        PlayerPrefs.SetInt("currentLevel", 2);
        Play.Load("MainMenu");
        Assert.Equal(2, GameManager.Instance.max_level);
        Assert.Equal(0, GameManager.Instance.level);
        Assert.Equal(GameManager.LevelsOfDifficulty.medium, GameManager.Instance.currentLevelOfDDifficult);
        Assert.True(Play.Find<Button>("ContinueButton").enabled);
    }

    [Fact]
    public void NewGameWithoutProgressOpensTheDifficultyPicker()
    {
        Play.Menu();
        // Without saved progress, NewGame skips the question and opens the picker, which names the
        // default difficulty Normal.
        Game.Click("NewGameButton");
        Assert.True(Play.On("LevelOfDifficulty"));
        Assert.False(Play.On("NewGameQuestion"));
        Assert.Equal("Current level of difficulty: Normal", Play.Text("DifficultyText"));
    }

    [Fact]
    public void NewGameWithProgressAsksAndYesWipesTheSaves()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("max_level", 2);
        Play.Load("MainMenu");
        Game.Click("NewGameButton");
        Assert.True(Play.On("NewGameQuestion"));
        Assert.False(Play.On("LevelOfDifficulty"));
        // No only closes the question. Yes then deletes max_level, zeroes it in GameManager and
        // opens the picker.
        Game.Click("NewGameNo");
        Assert.False(Play.On("NewGameQuestion"));

        Game.Click("NewGameButton");
        Game.Click("NewGameYes");
        Assert.False(PlayerPrefs.HasKey("max_level"));
        Assert.Equal(0, GameManager.Instance.max_level);
        Assert.True(Play.On("LevelOfDifficulty"));
    }

    [Fact]
    public void DifficultyPickedInTheMainMenuGoesToTheStory()
    {
        Play.Menu();
        Game.Click("NewGameButton");
        // The button named Hard sets medium, matching the names test, where easy, medium and hard
        // show as Normal, Hard and Legend. After a frame the Story scene loads.
        Game.Click("Hard");
        Game.Frame();
        Assert.Equal(GameManager.LevelsOfDifficulty.medium, GameManager.Instance.currentLevelOfDDifficult);
        Assert.Equal("Story", Play.Scene);
    }

    [Theory]
    [InlineData(GameManager.LevelsOfDifficulty.easy, "Normal")]
    [InlineData(GameManager.LevelsOfDifficulty.medium, "Hard")]
    [InlineData(GameManager.LevelsOfDifficulty.hard, "Legend")]
    public void DifficultyNames(GameManager.LevelsOfDifficulty difficulty, string shown)
    {
        Play.Menu();
        GameManager.Instance.currentLevelOfDDifficult = difficulty;
        Object.FindObjectOfType<LevelOfDifficultyMenu>().SetText();
        Assert.Equal("Current level of difficulty: " + shown, Play.Text("DifficultyText"));
    }

    [Fact]
    public void DifficultyPickedOnTheLossScreenReplaysTheLevel()
    {
        Play.Level();
        // Starting from timeScale 0 lets the test show that picking Legend sets hard, restores
        // timeScale 1 and goes to Loading.
        Time.timeScale = 0;
        Game.Click("ChangeDifficulty");
        Assert.True(Play.On("LevelOfDifficulty"));
        Game.Click("Legend");
        Game.Frame();
        Assert.Equal(GameManager.LevelsOfDifficulty.hard, GameManager.Instance.currentLevelOfDDifficult);
        Assert.Equal("Loading", Play.Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StoryYesGoesToLevelsAndNoToTheMainMenu()
    {
        Play.Menu();
        Play.Load("Story");
        Game.Click("StoryYes");
        Game.Frame();
        Assert.Equal("Levels", Play.Scene);
        Play.Load("Story");
        Game.Click("StoryNo");
        Game.Frame();
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void ContinueHelpAndQuit()
    {
        Play.Menu();
        // Help stops the menu music at once and loads the help scene after a frame.
        Game.Click("HelpButton");
        Assert.False(MenuSoundManager.Instance.musicSource.isPlaying);
        Game.Frame();
        Assert.Equal("help", Play.Scene);

        Play.Menu();
        // With nothing saved, the button is disabled and ignores the click, so the menu stays.
        // Once max_level is saved before MainMenu loads, Continue goes to Levels.
        Game.Click("ContinueButton");
        Game.Frame();
        Assert.Equal("MainMenu", Play.Scene);
        PlayerPrefs.SetInt("max_level", 1);
        Play.Load("MainMenu");
        Game.Click("ContinueButton");
        Game.Frame();
        Assert.Equal("Levels", Play.Scene);

        Play.Menu();
        Game.Click("QuitButton");
        Assert.True(Play.On("QuitGameQuestion"));
        // No closes the question without quitting. Yes requests the quit and keeps the saved
        // max_level.
        Game.Click("QuitNo");
        Assert.False(Play.On("QuitGameQuestion"));
        Assert.False(Host.QuitRequested);
        Game.Click("QuitYes");
        Assert.True(Host.QuitRequested);
        Assert.True(PlayerPrefs.HasKey("max_level"));
    }
}
