/*
 * Tests that drive the village's start menu and first level through the Play helpers, as a player
 * would. Play.Start loads a scene with a fresh temporary save folder and log. Time then advances
 * through Host.Run, Host.Frame or Play.Until, and input comes from Input.horizontal, key presses
 * and button clicks. Assertions read positions, Animator bools and triggers, the active scene, the
 * save file and the captured console output. Play.loaded, Time.timeScale and
 * Application.persistentDataPath are static and shared, so the assembly disables parallel test
 * runs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test calls Play.Start first, which resets the save folder, log, timeScale, horizontal axis
/// and scene list, so no test relies on state left by another.
/// </summary>
public class VillageTests
{
    [Fact]
    public void FirstStartWritesTheSaveAndNewGameResetsItAndLoadsLevel1()
    {
        // No save text is passed, so no file exists yet. The exact text written here has a space
        // after the colon, unlike the form written at 112.
        Play.Start(0);
        Assert.Equal("{\"currentLevel\": 1}", File.ReadAllText(Play.SavePath));
        Assert.Contains("Файл save.json был создан вручную.", Play.log.ToString());

        // Reloading without Play.Start keeps the same folder and log, so the log now holds both
        // the created and the existing messages.
        File.WriteAllText(Play.SavePath, "{\"currentLevel\":2}");
        SceneManager.LoadScene(0);
        Host.Run(0.04f);
        Assert.Equal(2, Play.Get<LevelManager>("Menu").currentLevel);
        Assert.Contains("Файл save.json уже существует.", Play.log.ToString());

        Play.Click("NewGame");
        Assert.Equal("{\"currentLevel\":1}", File.ReadAllText(Play.SavePath));
        // The new-game fade holds the scene change for about 2 s: still StartMenu at 1.9 s, Level1
        // by 2.0 s.
        Assert.Equal("FadeIn", Play.State("Fade"));
        Host.Run(1.9f);
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Host.Run(0.1f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ContinueLoadsTheSavedLevelByBuildIndex()
    {
        // A saved currentLevel of 2 must yield build index 2, not a scene name.
        Play.Start(0, "{\"currentLevel\":2}");
        Play.Click("Continue");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheStartReportsMistakesAndExitQuits()
    {
        Play.Start(0);
        // The last expected output is quit, so nothing is printed after it in response to the
        // final show line.
        Console.SetIn(new StringReader("jump\nclick Resume\nwait x\nclick Exit\nshow\n"));
        Program.Main();
        string output = Play.log.ToString();
        Assert.Contains("scene StartMenu", output);
        Assert.Contains("unknown command: jump", output);
        Assert.Contains("no button Resume", output);
        Assert.Contains("unknown command: wait x", output);
        Assert.Contains("Выход из игры...", output);
        Assert.EndsWith("quit" + Environment.NewLine, output);
    }

    [Fact]
    public void TheIntroFadesInAndHoldsThePlayerThenItWalksAndTurns()
    {
        Play.Start(1);
        // The axis is held from the start, but the player stays at x 0 while Fade is active (0.9
        // s), and has reached about x 2 by 2.0 s.
        Input.horizontal = 1;
        Host.Run(0.9f);
        Assert.Equal(0, Play.Position("Player").x);
        Assert.True(Play.Find("Fade").activeSelf);
        Host.Run(1.1f);
        Assert.False(Play.Find("Fade").activeSelf);
        Assert.Equal(2, Play.Position("Player").x, 1);
        Assert.True(Play.Bool("Player", "isWalking"));

        // Reversing for 0.5 s turns the player to yaw 180 and brings it back from about 2 to about
        // 1.
        Input.horizontal = -1;
        Host.Run(0.5f);
        Assert.Equal(180, Play.Find("Player").transform.eulerAngles.y);
        Assert.Equal(1, Play.Position("Player").x, 1);
        Input.horizontal = 0;
        Host.Run(0.04f);
        Assert.False(Play.Bool("Player", "isWalking"));
    }

    [Fact]
    public void TheBorderBlinks()
    {
        // BorderAnim is not set at all by 1.3 s, is set false by 1.5 s, and is true after 5 s
        // more.
        Play.Start(1);
        Host.Run(1.3f);
        Assert.False(Play.Get<Animator>("Border").bools.ContainsKey("BorderAnim"));
        Host.Run(0.2f);
        Assert.False(Play.Bool("Border", "BorderAnim"));
        Host.Run(5);
        Assert.True(Play.Bool("Border", "BorderAnim"));
    }

    [Fact]
    public void ParallaxLayersFollowTheCameraByTheirFactors()
    {
        Play.Start(1);
        Host.Run(1.1f);
        Assert.Null(Play.Find("Sky"));
        Play.WalkTo(2);
        float camera = Play.Position("Main Camera").x;
        // Each layer sits at its factor times the camera's x. For example, a camera at 2 puts
        // Layer-0 at 1.8 and Layer-2 at 1.0, while Sun stays at 0.
        Assert.Equal(0.9f * camera, Play.Position("Layer-0").x, 3);
        Assert.Equal(0.5f * camera, Play.Position("Layer-2").x, 3);
        Assert.Equal(0, Play.Position("Sun").x);
    }

    [Fact]
    public void TheNpcTypesItsLinesOneAfterTheOtherAndLeavingClosesThem()
    {
        Play.Start(1);
        Host.Run(1.1f);
        GameObject panel = Play.Find("DialoguePanel");
        // At the start position Space opens nothing; the player must first walk to the NPC at 2.2.
        Play.Press(KeyCode.Space);
        Assert.False(panel.activeSelf);

        Play.WalkTo(2.2f);
        Play.Press(KeyCode.Space);
        Assert.True(panel.activeSelf);
        Assert.True(Play.Bool("DialoguePanel", "isOn"));
        // The first line is fully typed by 0.8 s, the second has begun by 2.8 s, and the panel has
        // closed by 5.9 s.
        Host.Run(0.8f);
        Assert.Equal("Здравствуй, путник!", Play.Get<TMPro.TMP_Text>("DialogueText").text);
        Host.Run(2);
        Assert.StartsWith("За", Play.Get<TMPro.TMP_Text>("DialogueText").text);
        Host.Run(3.1f);
        Assert.False(panel.activeSelf);
        Assert.False(Play.Bool("DialoguePanel", "isOn"));

        Play.Press(KeyCode.Space);
        Assert.True(panel.activeSelf);
        // Walking away to 0.8 closes the panel mid-dialogue. Talking again at 1.2 starts over from
        // the first line.
        Play.WalkTo(0.8f);
        Assert.False(panel.activeSelf);
        Play.WalkTo(1.2f);
        Play.Press(KeyCode.Space);
        Host.Run(2.5f);
        Assert.Equal("Здравствуй, путник!", Play.Get<TMPro.TMP_Text>("DialogueText").text);
    }

    [Fact]
    public void DoorsTakeThePlayerIntoTheHouseThroughItsRoomsAndBackOut()
    {
        Play.Start(1);
        Host.Run(1.1f);
        Play.WalkTo(5.2f);
        Assert.True(Play.Bool("HouseDoor", "MarkerOn"));
        Vector3 atDoor = Play.Position("Player");
        // F at the marked door fires FadeOut. The player stays put until 1.9 s and is moved into
        // the house by 2.1 s.
        Play.Press(KeyCode.F);
        Assert.Contains("FadeOut", Play.Get<Animator>("Screen").triggers);
        Host.Run(1.9f);
        Assert.Equal(atDoor, Play.Position("Player"));
        Host.Run(0.2f);
        Assert.Equal(new Vector3(24, -21, 0), Play.Position("Player"));

        // The player walks past 27.2, steps back and returns before the second wait, and only then
        // is found at x 58.861.
        Play.WalkTo(27.2f);
        Play.WalkTo(26.8f);
        Host.Run(1);
        Play.WalkTo(27.2f);
        Host.Run(1);
        Assert.Equal(58.861f, Play.Position("Player").x, 3);
        Play.WalkTo(59.2f);
        Host.Run(1);
        Assert.Equal(59.2f, Play.Position("Player").x, 1);
        // F at 59.2 returns the player to the village outside the door, and the exit's marker is
        // cleared.
        Play.Press(KeyCode.F);
        Host.Run(2.1f);
        Assert.Equal(new Vector3(7, 0.5f, 0), Play.Position("Player"));
        Assert.False(Play.Bool("HouseExit", "MarkerOn"));
    }

    [Fact]
    public void TheCaveEntranceLeadsToTheCaveWhoseExitLeadsToLevel2()
    {
        // The first F press, away from the cave, comes before walking to the entrance at -3.2.
        Play.Start(1, "{\"currentLevel\":1}");
        Host.Run(1.1f);
        Play.Press(KeyCode.F);
        Play.WalkTo(-3.2f);
        Play.Press(KeyCode.F);
        Host.Run(2.1f);
        Assert.Equal(new Vector3(-33, -3.72f, 0), Play.Position("Player"));
        Assert.False(Play.Bool("CaveEntrance", "MarkerOn"));

        Play.WalkTo(-37.2f);
        Assert.True(Play.Bool("CaveExit", "MarkerOn"));
        Play.Press(KeyCode.F);
        Host.Run(2.1f);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        // Using the cave exit updates the save as well as loading Level2.
        Assert.Equal("{\"currentLevel\":2}", File.ReadAllText(Play.SavePath));
    }

    [Fact]
    public void TouchingTheVillageExitSavesLevel2AndLoadsIt2SecondsLater()
    {
        Play.Start(1, "{\"currentLevel\":1}");
        Host.Run(1.1f);
        // The exit acts on touch, without a key, and loads Level2 2 s after EndLvl.
        Play.WalkTo(13.1f);
        Assert.Contains("EndLvl", Play.Get<Animator>("Screen").triggers);
        Host.Run(1.9f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Host.Run(0.1f);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal("{\"currentLevel\":2}", File.ReadAllText(Play.SavePath));
    }

    [Fact]
    public void TheFenceIsHalfTransparentWhileThePlayerIsBehindIt()
    {
        Play.Start(1);
        Host.Run(1.1f);
        // Alpha is 0.5 at x 9, behind the fence, and back to 1 at x 11.
        Play.WalkTo(9);
        Assert.Equal(0.5f, Play.Get<SpriteRenderer>("Fence").color.a);
        Play.WalkTo(11);
        Assert.Equal(1, Play.Get<SpriteRenderer>("Fence").color.a);
    }

    [Fact]
    public void TheResetPitReloadsLevel1TwoSecondsLater()
    {
        Play.Start(1);
        Host.Run(1.1f);
        Play.WalkTo(-11.2f);
        Host.Run(1.9f);
        // Only the first load is listed until the reload at 2.0 s. The reloaded scene puts the
        // player back at x 0.
        Assert.Single(Play.loaded);
        Host.Run(0.1f);
        Assert.Equal(new[] { "Level1", "Level1" }, Play.loaded);
        Host.Run(0.04f);
        Assert.Equal(0, Play.Position("Player").x);
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeRestartGoToTheMenuAndQuit()
    {
        bool quit = false;
        // The handler is subscribed before Start and stays on the static event.
        Application.quitting += () => quit = true;
        Play.Start(1);
        Host.Run(1.1f);
        Play.Press(KeyCode.Escape);
        Assert.True(Play.Find("PauseMenu").activeSelf);
        Input.horizontal = 1;
        // With the game paused, neither the player nor the border timer advances.
        Host.Run(1);
        Assert.Equal(0, Play.Position("Player").x);
        Assert.False(Play.Get<Animator>("Border").bools.ContainsKey("BorderAnim"));
        Play.Press(KeyCode.Escape);
        Host.Run(0.5f);
        Assert.False(Play.Find("PauseMenu").activeSelf);
        Assert.True(Play.Position("Player").x > 0.9f);
        // The border counts only unpaused time: 1.1 s plus 0.5 s is past the 1.5 s at which it is
        // set false.
        Assert.False(Play.Bool("Border", "BorderAnim"));

        Play.Press(KeyCode.Escape);
        Play.Click("Resume");
        // Each pause button must restore timeScale to 1 itself; Restart also reloads Level1.
        Assert.Equal(1, Time.timeScale);
        Play.Press(KeyCode.Escape);
        Play.Click("Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "Level1", "Level1" }, Play.loaded);

        // After every scene change one frame runs before the next key press or click reaches the
        // new scene.
        Host.Frame();
        Play.Press(KeyCode.Escape);
        Play.Click("Menu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Host.Frame();
        Play.Click("NewGame");
        Host.Run(2);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        Host.Frame();
        Play.Press(KeyCode.Escape);
        Play.Click("Quit");
        // Quit is detected only through Application.quitting.
        Assert.True(quit);
    }
}
