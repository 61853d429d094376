/*
 * Drives the scenes around play: each test sets PlayerPrefs or UI components by hand, invokes
 * button clicks or key taps, and checks saved prefs, cursor state, texts and the scenes recorded
 * in loaded at frame precision.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The name screen, the menu and its settings, the win and game-over screens, the countdown.</summary>
public class ScreenTests : SceneTest
{
    [Fact]
    public void NameEntrySavesTheNameAndLoadsTheMenuASecondLater()
    {
        // A saved name fills the field on the first frame.
        PlayerPrefs.SetString("PlayerName", "Bob");
        var field = Add<TMP_InputField>("Field");
        Add<EnterNameScript>("Name Screen").inputField = field;
        Host.Step(Frame);
        Assert.Equal("Bob", field.text);

        // An empty name is ignored: Return loads nothing, even after 2 s.
        field.text = "";
        Tap(KeyCode.Return);
        Host.Run(2);
        Assert.Empty(loaded);

        field.text = "Ann";
        Tap(KeyCode.KeypadEnter);
        Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
        // The Tap frame plus 0.875 s make 1 s with no load; MainMenu loads on the next frame.
        Host.Run(0.875f);
        Assert.Empty(loaded);
        Host.Step(Frame);
        Assert.Equal(new[] { "MainMenu" }, loaded);
    }

    [Fact]
    public void MenuStartShowsTheLoadingScreenAndLoadsQuitQuitsAndTheHeadTurns()
    {
        // The menu must free a cursor that was left locked and hidden.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        var loadScreen = Make("LoadScreen");
        loadScreen.SetActive(false);
        var start = Add<Button>("Start");
        var startButton = start.gameObject.AddComponent<StartButton>();
        startButton.LoadScreen = loadScreen;
        startButton.SceneToLoad = "Lobby";
        var quit = Add<Button>("Quit");
        quit.gameObject.AddComponent<QuitButton>();
        var head = Add<LoadHeadRotate>("Head");
        int quits = 0;
        Application.quitting += () => quits++;
        Host.Step(Frame);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);

        // Console output is captured around the quit click to catch the GAME QUIT line.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        quit.onClick.Invoke();
        Console.SetOut(console);
        Assert.Equal(1, quits);
        Assert.Contains("GAME QUIT", log.ToString());

        // After 1 s in all, the head's right axis is turned -150° about z.
        Host.Run(1 - Frame);
        Near(Quaternion.Euler(0, 0, -150) * Vector3.right, head.transform.right);

        // The loading screen shows at once, and the scene loads on the next frame.
        start.onClick.Invoke();
        Assert.True(loadScreen.activeSelf);
        Host.Step(Frame);
        Assert.Equal(new[] { "Lobby" }, loaded);
    }

    [Fact]
    public void SettingsSaveSensitivityLightingAndKeepPostProcessingThroughALoad()
    {
        var slider = Add<Slider>("Slider");
        Add<mouseSlider>("Sensitivity").baseSlider = slider;
        var toggle = Add<Toggle>("BB+");
        var bbPlus = toggle.gameObject.AddComponent<BBplusToggle>();
        PlayerPrefs.SetString("BBOn", "true");
        var pp = Make("PP");
        var ppHolder = Make("PP Toggle");
        // The PP toggle holder is built inactive and switched on only after PP is assigned.
        ppHolder.SetActive(false);
        var ppSwitch = ppHolder.AddComponent<ppToggle>();
        ppSwitch.PP = pp;
        ppHolder.SetActive(true);
        var kept = Add<ppObject>("PP Object");
        Host.Step(Frame);
        // With no saved sensitivity, 0.5 is shown and saved; the saved BBOn of "true" turns the
        // toggle on.
        Assert.Equal(0.5f, slider.value);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sensitivity"));
        Assert.True(toggle.isOn);

        slider.value = 0.8f;
        Host.Step(Frame);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("Sensitivity"));
        Add<CursorController>("Cursor");
        // A look script built after the change reads the saved 0.8.
        var look = Add<CameraScript>("Look");
        look.playerTransform = Make("Body").transform;
        Host.Step(Frame);
        Assert.Equal(0.8f, look.mouseSensitivity);

        bbPlus.ToggleIt(false);
        Assert.Equal("false", PlayerPrefs.GetString("BBOn"));
        // Start reads the saved "false" back into the toggle.
        bbPlus.Start();
        Assert.False(toggle.isOn);
        bbPlus.ToggleIt(true);
        Assert.Equal("true", PlayerPrefs.GetString("BBOn"));

        ppSwitch.PPTOGGLE(false);
        Assert.False(pp.activeSelf);
        ppSwitch.PPTOGGLE(true);
        Assert.True(pp.activeSelf);
        // After a scene load the PP object and the ppObject remain, but the toggle holder is gone.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
        Host.Step(Frame);
        Assert.True(pp && kept);
        Assert.False(ppHolder);
    }

    [Fact]
    public void WinScreenGreetsThePlayerAndGoesToTheLobbyFiveSecondsLater()
    {
        PlayerPrefs.SetString("PlayerName", "Ann");
        var text = Add<TextMeshPro>("Text");
        Add<WinScript>("Win").winText = text;
        Host.Step(Frame);
        Assert.Equal("Good Job Ann!", text.text);
        // The Lobby loads five seconds after start, not one frame sooner.
        Host.Run(5 - Frame);
        Assert.Empty(loaded);
        Host.Step(Frame);
        Assert.Equal(new[] { "Lobby" }, loaded);
    }

    [Fact]
    public void GameOverLoadsItsSceneOnceItsTimeRunsOut()
    {
        Add<GameOverScript>("Game Over").SceneToLoad = "MainMenu";
        Host.Step(Frame);
        Assert.Equal(new[] { "MainMenu" }, loaded);
    }

    [Fact]
    public void CountdownPlaysTheClipsFromNineToZeroEachAfterTheLast()
    {
        var countdown = Add<Countdown>("Countdown");
        var source = countdown.gameObject.AddComponent<AudioSource>();
        countdown.AudBase = source;
        countdown.clips = Enumerable.Range(0, 10).Select(i => Clip(0.5f)).ToArray();
        countdown.Counting = true;
        // Four frames make 0.5 s, one clip's length, and only clip 9 has played, so each clip
        // waits for the previous one to end.
        Host.Step(Frame, 4);
        Assert.Equal(new[] { countdown.clips[9] }, source.played);
        // By 6.5 s all ten have played from clip 9 down to clip 0, counting has stopped and
        // NumberVal is 11.
        Host.Run(6);
        Assert.Equal(countdown.clips.Reverse(), source.played);
        Assert.False(countdown.Counting);
        Assert.Equal(11, countdown.NumberVal);
    }
}
