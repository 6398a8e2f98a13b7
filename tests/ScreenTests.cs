/*
 * Exercises the menu scenes (Start, Settings and SelectLevel): the managers kept across scene
 * loads, settings that survive a Restart through the saved settings file, click sounds governed by
 * the sound mode, player types unlocked by the last level reached, swipe shortcuts on the settings
 * screen and paging through level groups. Tests go through Run commands, then read the active
 * scene, named UI objects, GameManager's settings and score, or the clips recorded by the sound
 * manager's AudioSource.
 */
using System.Linq;
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityGameApp;
using Xunit;

public class ScreenTests : Play
{
    /// <summary>
    /// The played list records every clip the sound manager's source has played, in order.
    /// </summary>
    private static AudioSource Audio => SoundManagerController.instance.GetComponent<AudioSource>();

    /// <summary>
    /// A button counts as locked when it is not interactable.
    /// </summary>
    private static bool Locked(string name) => !Named(name).GetComponent<Button>().interactable;

    [Fact]
    public void BootLeavesOneKeptManagerOfEachKind()
    {
        this.Run("load Start");
        GameManager manager = GameManager.instance;
        // Settings is loaded twice after Start; exactly one manager of each kind must remain, and
        // it must still be the first GameManager created.
        this.Run("load Settings", "load Settings", "frames 1");

        Assert.Single(Engine.SceneObjects(), go => go.GetComponent<GameManager>() != null);
        Assert.Single(Engine.SceneObjects(), go => go.GetComponent<SoundManagerController>() != null);
        Assert.Same(manager, GameManager.instance);
    }

    [Fact]
    public void SettingsAreKeptAcrossARestart()
    {
        // Clicking SoundButtonOn turns the sound off; PlayButton then leaves for the Game scene.
        this.Run("load Settings", "frames 1", "set NameField Ann", "click SoundButtonOn", "set ControlsDropdown Buttons", "set DifficultyDropdown Normal", "click PlayButton");
        Assert.Equal("Game", Engine.ActiveScene);

        // Restart clears the engine and reads only the saved file, so every value asserted below
        // must have been written there.
        this.Restart();
        this.Run("load Settings", "frames 1");

        Assert.Equal("Ann", Named("NameField").GetComponent<InputField>().text);
        Assert.Equal(SoundMode.SoundOff, GameManager.instance.Settings.SoundMode);
        Assert.True(Named("SoundButtonOff").activeSelf);
        Assert.Equal((int)ControlTypes.Buttons, Named("ControlsDropdown").GetComponent<Dropdown>().value);
        Assert.Equal(Difficulties.Normal, GameManager.instance.Settings.Difficulty);
    }

    [Fact]
    public void SoundPlaysOnlyWhileOn()
    {
        this.Run("load Settings", "frames 1", "click PlayerType1");
        // With sound on, a single click plays exactly one Click.
        Assert.Equal(new[] { "Click" }, Audio.played.Select(c => c.name));

        // Across all of these actions only one further Click is recorded.
        this.Run("click SoundButtonOn", "click PlayerType1", "set DifficultyDropdown Normal", "click SelectLevelButton", "frames 1", "click UpButton");
        Assert.Equal(new[] { "Click" }, Audio.played.Skip(1).Select(c => c.name));
    }

    [Fact]
    public void SettingsScreenShowsTheStoredSettingsAndLocksTypes()
    {
        // With nothing saved, the defaults are player type 1, the name "Player" and types 2 and 3
        // locked.
        this.Run("load Settings", "frames 1");
        Assert.True(Named("PlayerType1").GetComponent<PlayerTypeButtonScript>().IsSelected);
        Assert.True(Locked("PlayerType2") && Locked("PlayerType3"));
        Assert.Equal("Player", Named("NameField").GetComponent<InputField>().text);

        // Clicking a locked type reports "no button" in the command output and leaves the chosen
        // type unchanged.
        Assert.Contains("no button", this.Run("click PlayerType3"));
        Assert.Equal(PlayerTypes.Type1, GameManager.instance.Settings.PlayerType);
    }

    [Fact]
    public void SettingsSwipesPlaySelectAndExitButShortOnesDoNothing()
    {
        // A swipe of 100 and 20 pixels is too short and stays on Settings.
        this.Run("load Settings", "frames 1", "swipe 500 500 600 520");
        Assert.Equal("Settings", Engine.ActiveScene);

        // A left swipe plays; a fresh GameSettings reads the new name, so it was stored before the
        // scene changed.
        this.Run("set NameField Ann", "swipe 600 500 300 500");
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.Equal("Ann", new GameSettings().PlayerName);

        // A right swipe opens level select; an upward swipe asks to quit and also stores the name.
        this.Run("load Settings", "frames 1", "swipe 300 500 600 500");
        Assert.Equal("SelectLevel", Engine.ActiveScene);

        this.Run("load Settings", "frames 1", "set NameField Bob", "swipe 500 300 500 600");
        Assert.True(Application.quitRequested);
        Assert.Equal("Bob", new GameSettings().PlayerName);
    }

    [Fact]
    public void PlayerTypesOpenWithTheLevelReached()
    {
        GameSettings settings = new GameSettings();
        // Type1 is always open; Type2 opens at last level 5 but not 4, and Type3 is still closed
        // at 5.
        Assert.True(settings.CheckPlayerTypeAvaliable(PlayerTypes.Type1));
        settings.LastLevel = 4;
        Assert.False(settings.CheckPlayerTypeAvaliable(PlayerTypes.Type2));
        settings.LastLevel = 5;
        Assert.True(settings.CheckPlayerTypeAvaliable(PlayerTypes.Type2));
        Assert.False(settings.CheckPlayerTypeAvaliable(PlayerTypes.Type3));
        // Saved here so that the Settings scene loaded next starts from last level 5.
        settings.SaveSettings();

        this.Run("load Settings", "frames 1", "click PlayerType2");
        Assert.Equal(PlayerTypes.Type2, GameManager.instance.Settings.PlayerType);
        Assert.True(Locked("PlayerType3"));
    }

    [Fact]
    public void StartScreenPlaysOpensSettingsAndQuitsOnMenu()
    {
        this.Run("load Start", "click SettingsButton");
        Assert.Equal("Settings", Engine.ActiveScene);

        this.Run("load Start", "click PlayButton");
        Assert.Equal("Game", Engine.ActiveScene);

        // Home and Escape do not quit from Start; only Menu does.
        this.Run("load Start", "key Home", "key Escape");
        Assert.False(Application.quitRequested);
        this.Run("key Menu");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelSelectShowsGroupsAndStartsTheClickedLevel()
    {
        this.Run("load SelectLevel", "frames 1");
        // The first group shows level 2 on its third button.
        Assert.Equal("2", Named("LevelButton2").GetComponentInChildren<Text>().text);

        // Up, Up, Down is a net one group up, and the same button then shows 7, five levels on.
        this.Run("click UpButton", "frames 1", "click UpButton", "frames 1", "click DownButton", "frames 1");
        Assert.Equal("7", Named("LevelButton2").GetComponentInChildren<Text>().text);

        this.Run("click LevelButton2");
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.Equal(7, GameManager.instance.Score.Level);
        // Level 7 lays 30 + 5 × 7 = 65 pieces; one is subtracted for the Finish, which also
        // carries a BlockController.
        Assert.Equal(30 + 5 * 7, Engine.SceneObjects().Count(go => go.GetComponent<Assets.Scripts.World.BlockController>() != null) - 1);
    }

    [Fact]
    public void LevelGroupsNeverGoBelowTheFirst()
    {
        // Down on the first group keeps it at level 0 and plays no sound.
        this.Run("load SelectLevel", "frames 1", "click DownButton", "frames 1");
        Assert.Equal("0", Named("LevelButton0").GetComponentInChildren<Text>().text);
        Assert.Empty(Audio.played);
    }
}
