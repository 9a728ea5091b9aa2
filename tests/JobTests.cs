/*
 * Drives both scenes through Program.LoadScene and checks what each player action leaves in the
 * scripts' fields, in PlayerPrefs and in the captured console output. The constructor calls
 * StaticData.Clear, makes SceneManager.LoadScene rebuild scenes through Program, and points
 * Console at a fresh StringWriter. Each test therefore starts from StaticData's defaults, and
 * Printed sees only that test's output. Ads go through the Advertisement stub, whose result
 * decides which video event fires.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    private StringWriter output = new StringWriter();

    public JobTests()
    {
        StaticData.Clear();
        SceneManager.loader = Program.LoadScene;
        Console.SetOut(output);
    }

    /// <summary>
    /// Counts whole printed lines equal to line; for example, a text printed twice gives 2.
    /// </summary>
    private int Printed(string line) => output.ToString().Split(Environment.NewLine).Count(printed => printed == line);

    /// <summary>
    /// The index of the first active check image, or -1 when none is active.
    /// </summary>
    private static int Check(StartSceneScript start) => start.checkImages.FindIndex(check => check.gameObject.activeSelf);

    [Fact]
    public void StartSceneShowsSavedStateAndWritesNoSliderBack()
    {
        Program.LoadScene(0);
        // Loading the menu with nothing saved must not store any slider value.
        Assert.False(PlayerPrefs.HasKey("MCount") || PlayerPrefs.HasKey("OnScreenCOunt") || PlayerPrefs.HasKey("MouseSize"));

        // Values saved between two loads must show after the second load. Sound 0 shows sound_off,
        // BCK 2 puts the check on index 2 with sprite back_3, and both counts appear as text.
        StaticData.Sound = 0;
        PlayerPrefs.SetInt("BCK", 2);
        StaticData.MouseCount = 7;
        StaticData.MouseOnScreenCount = 9;
        Program.LoadScene(0);
        StartSceneScript start = Program.start;
        Assert.Equal(("sound_off", 2, "back_3", "7", "9"), (start.soundButton.sprite.name, Check(start), start.choosedBackButton.sprite.name, start.mouseCountText.text, start.mousesOnScreenText.text));
    }

    [Fact]
    public void AdPlaysOnceWhenShowIsSet()
    {
        PlayerPrefs.SetInt("show", 1);
        // Two loads with show set to 1 must print "ad video" once and reset show to 0.
        Program.LoadScene(0);
        Program.LoadScene(0);
        Assert.Equal((1, 0), (Printed("ad video"), PlayerPrefs.GetInt("show")));
    }

    [Fact]
    public void SettingsPanelOpens()
    {
        Program.LoadScene(0);
        Assert.False(Program.start.settingsPanel.activeSelf);
        Program.start.ShowSettingsPanel();
        Assert.True(Program.start.settingsPanel.activeSelf);
    }

    [Fact]
    public void SoundAndMusicToggleAndTapVolumeFollowsSound()
    {
        Program.LoadScene(0);
        StartSceneScript start = Program.start;
        start.ToogleSound();
        start.ToogleMusic();
        Assert.Equal(("sound_off", "music_off", 0f, 0f), (start.soundButton.sprite.name, start.musicButton.sprite.name, StaticData.Sound, StaticData.Music));
        // Play loads the game scene, whose tap sound must then be muted because sound was switched
        // off.
        start.Play();
        Assert.Equal(0f, Program.fish.GetComponent<AudioSource>().volume);

        start.ToogleSound();
        start.ToogleMusic();
        Assert.Equal(("sound_on", "music_on", 1f, 1f), (start.soundButton.sprite.name, start.musicButton.sprite.name, StaticData.Sound, StaticData.Music));
    }

    [Fact]
    public void ChoosingBackgroundMovesCheckAndTint()
    {
        Program.LoadScene(0);
        StartSceneScript start = Program.start;
        Assert.NotEqual(Color.white, start.soundButton.color);
        // Index 1 moves the check to 1, shows back_2 and turns both buttons white. Index 5 fits no
        // check image, so Check gives -1.
        start.ChooseBack(1);
        Assert.Equal((1, "back_2", Color.white, Color.white), (Check(start), start.choosedBackButton.sprite.name, start.soundButton.color, start.musicButton.color));
        start.ChooseBack(5);
        Assert.Equal(-1, Check(start));
    }

    [Fact]
    public void SlidersStoreAndShowTruncatedValues()
    {
        Program.LoadScene(0);
        StartSceneScript start = Program.start;
        start.ChooseBack(0);
        // 3.7 is stored under MCount and shown as 3, 7.9 becomes 7, and size keeps its fraction at
        // 0.45.
        start.mouseCountSlider.value = 3.7f;
        start.mousesOnScreenSlider.value = 7.9f;
        start.mousesSizeSlider.value = 0.45f;
        Assert.Equal((3, "3", 7, "7", 0.45f), (PlayerPrefs.GetInt("MCount"), start.mouseCountText.text, StaticData.MouseOnScreenCount, start.mousesOnScreenText.text, StaticData.MouseSize));
    }

    [Fact]
    public void PlayLoadsGameScene()
    {
        Program.LoadScene(0);
        Program.start.Play();
        Assert.NotNull(Program.fish);
    }

    [Fact]
    public void ExitQuits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Program.LoadScene(0);
        Program.start.Exit();
        // Removed again so that later tests' quits do not reach this local.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void StoreLinkOpensDeveloperPage()
    {
        Program.LoadScene(0);
        Program.start.ToGP();
        // Nothing else is printed first in this test, so the output must begin with the opened
        // link.
        Assert.StartsWith("open https://play.google.com/store/apps/developer?id=", output.ToString());
    }

    [Fact]
    public void MouseColourChoiceScalesColoursAndComesBack()
    {
        (double, double) Scales() => (Math.Round(Program.chooser.transform.GetChild(0).localScale.x, 3), Math.Round(Program.chooser.transform.GetChild(1).localScale.x, 3));
        Color Colour(int index) => Program.chooser.transform.GetChild(index).GetComponent<Image>().color;

        Program.LoadScene(0);
        // At first button 0 is full size, button 1 is at half, and the text takes button 0's
        // colour.
        Assert.Equal(((1.0, 0.5), Colour(0)), (Scales(), Program.chooser.text.color));
        Program.chooser.transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
        // Clicking button 1 swaps the scales, takes its colour and saves 1 under mouseColor; the
        // reload then restores that choice.
        Assert.Equal(((0.5, 1.0), Colour(1), 1), (Scales(), Program.chooser.text.color, PlayerPrefs.GetInt("mouseColor")));
        Program.LoadScene(0);
        Assert.Equal(((0.5, 1.0), Colour(1)), (Scales(), Program.chooser.text.color));
    }

    [Fact]
    public void TitleFollowsSystemLanguage()
    {
        string language = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        Program.LoadScene(0);
        string russian = Program.title.text;
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Program.LoadScene(0);
        // LANG is restored so that later tests see the machine's own value.
        Environment.SetEnvironmentVariable("LANG", language);

        TextTranslator translator = Program.title.GetComponent<TextTranslator>();
        Assert.Equal((translator.ruText, translator.enText), (russian, Program.title.text));
    }

    [Fact]
    public void FishSwimsSpeedsOnTapAndChangesKindAtBorders()
    {
        Program.LoadScene(1);
        FIshCenterScript fish = Program.fish;
        Transform mouse = fish.mouse.transform;
        AirplaneScript engine = fish.GetComponent<AirplaneScript>();
        string Border()
        {
            mouse.gameObject.SendMessage("OnTriggerEnter2D");
            return mouse.GetComponent<SpriteRenderer>().sprite.name;
        }

        Program.Broadcast("Update");
        Border();
        // Before StartSwim, neither an Update nor a border moves the fish or gives it speed.
        Assert.Equal((0f, 0f), (mouse.position.y, engine.Speed));

        fish.StartSwim();
        Program.Broadcast("Update");
        // After StartSwim, one Update moves it up to 0.06.
        Assert.Equal(0.06f, mouse.position.y, 5);

        bool tapped = false;
        fish.onMouseTap += () => tapped = true;
        mouse.gameObject.SendMessage("OnMouseDown");
        // A tap raises the speed from 0.06 to 0.09, plays the sound once at full volume and passes
        // the tap on through onMouseTap.
        Assert.Equal((0.09f, 1, true), (engine.Speed, Printed("sound plays at volume 1"), tapped));

        // With nothing unlocked, borders give only fish_1 or fish_2, and the speed drops back to
        // 0.06.
        Assert.All(Enumerable.Range(0, 50).Select(i => Border()), kind => Assert.Contains(kind, new[] { "fish_1", "fish_2" }));
        Assert.Equal(0.06f, engine.Speed);
        PlayerPrefs.SetInt("fish_7", 1);
        // Once fish_7 is marked in PlayerPrefs, 300 borders must show it at least once.
        Assert.Contains("fish_7", Enumerable.Range(0, 300).Select(i => Border()).ToList());
    }

    [Fact]
    public void RewardedVideoRaisesTheEventOfItsResult()
    {
        Program.LoadScene(0);
        string came = null;
        ADSComponent1.Instance.onVideoShow += () => came = "show";
        ADSComponent1.Instance.onVideoSkiped += () => came = "skip";
        ADSComponent1.Instance.ShowRewardedAd();
        // The stub reports Skipped by default, so onVideoSkiped fires.
        Assert.Equal("skip", came);

        Advertisement.result = ShowResult.Finished;
        ADSComponent1.Instance.ShowRewardedAd();
        // The result is reset so that other tests still get Skipped.
        Advertisement.result = ShowResult.Skipped;
        Assert.Equal("show", came);
    }
}
