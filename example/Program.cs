/*
 * Runs the game's scripts from the console without the engine. LoadScene refills objects with one
 * scene's root objects: index 0 builds the start menu and any other index builds the game. It then
 * sends Awake and afterwards Start down each root's hierarchy. Main makes LoadScene the
 * SceneManager loader, so a scene change asked for by a script rebuilds everything. It reads lines
 * until input ends or Application.quitting fires; Run turns each line into one call on the live
 * scene's scripts, and State prints a one-line summary of what that scene shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds each scene's objects as its scene file would, wakes and starts
/// them, turns each typed line into one player's action and prints what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Root objects only; children are reached through their parent's transform.
    /// </summary>
    public static List<GameObject> objects = new List<GameObject>();
    public static StartSceneScript start;
    public static ChooseMouse chooser;
    public static Text title;
    public static FIshCenterScript fish;

    /// <summary>
    /// Set only by the Application.quitting handler that Main adds. Main checks it before reading
    /// the next line, so after "exit" the state is printed once more and then the loop ends.
    /// </summary>
    private static bool quit;

    public static void Main()
    {
        // Makes float.TryParse in Run and the number formats in State use '.' on every machine, so
        // "size 0.4" parses the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A script calling SceneManager.LoadScene lands here, so the scene is rebuilt in place.
        SceneManager.loader = LoadScene;
        Application.quitting += () => quit = true;
        LoadScene(0);
        Console.WriteLine(State());

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line.Trim().Split(' ')) ? State() : "no such command in this scene: " + line);
        }
    }

    public static void LoadScene(int index)
    {
        objects.Clear();
        // Run and State test start to tell the scenes apart, so both start and fish are cleared.
        // chooser and title keep their old objects in the game scene, where nothing reads them.
        start = null;
        fish = null;
        if (index == 0)
            BuildStartScene();
        else
            BuildGameScene();

        // Every object's Awake runs before any object's Start, as in the engine.
        Broadcast("Awake");
        Broadcast("Start");
    }

    public static void Broadcast(string message)
    {
        foreach (GameObject root in objects)
            Send(root.transform, message);
    }

    private static void Send(Transform target, string message)
    {
        // Depth first, with a parent before its children.
        target.gameObject.SendMessage(message);
        foreach (Transform child in target)
            Send(child, message);
    }

    private static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject created = new GameObject(name);
        // A parented object is kept out of objects so that Broadcast does not reach it twice.
        if (parent)
            created.transform.SetParent(parent);
        else
            objects.Add(created);

        return created.AddComponent<T>();
    }

    private static Slider AddSlider(string name, float min, float max, Action handler)
    {
        Slider slider = Add<Slider>(name);
        slider.minValue = min;
        slider.maxValue = max;
        // The listener is the scene's own handler, so setting value later, from a command or a
        // test, runs the same code a dragged slider would.
        slider.onValueChanged.AddListener(handler);
        return slider;
    }

    private static void BuildStartScene()
    {
        // The sound and music buttons start non-white, so the change to white after a background
        // choice can be seen.
        Color tint = new Color(1f, 0.8f, 0.4f, 1f);
        start = Add<StartSceneScript>("Start scene");
        start.settingsPanel = Add<Image>("Settings panel").gameObject;
        start.settingsPanel.SetActive(false);
        start.soundButton = Add<Image>("Sound button");
        start.soundButton.color = tint;
        start.musicButton = Add<Image>("Music button");
        start.musicButton.color = tint;
        start.soundOnSprite = new Sprite { name = "sound_on" };
        start.soundOffSprite = new Sprite { name = "sound_off" };
        start.musicOnSprite = new Sprite { name = "music_on" };
        start.musicOffSprite = new Sprite { name = "music_off" };
        start.choosedBackButton = Add<Image>("Chosen background");
        start.checkImages = new List<Image>();
        // Three check images, whose indexes are the ones ChooseBack takes.
        for (int i = 0; i < 3; i++)
            start.checkImages.Add(Add<Image>("Check " + i));

        // The handler names are used as the script declares them.
        start.mouseCountSlider = AddSlider("Mouse count", 1, 15, start.OnMouseCountSliderChange);
        start.mousesOnScreenSlider = AddSlider("Mice on screen", 1, 15, start.OnMouseOnScreenliderChange);
        start.mousesSizeSlider = AddSlider("Mouse size", 0.2f, 0.6f, start.OnMouseSizeSkiderChange);
        start.mouseCountText = Add<Text>("Mouse count text");
        start.mousesOnScreenText = Add<Text>("Mice on screen text");

        chooser = Add<ChooseMouse>("Choose mouse");
        chooser.text = Add<Text>("Mouse text");
        // The two buttons are children 0 and 1 of chooser; the "mouse 0" and "mouse 1" commands
        // click them by that index.
        foreach (Color color in new[] { new Color(1f, 0.9f, 0.1f, 1f), new Color(1f, 0.5f, 0.7f, 1f) })
            Add<Button>("Mouse button", chooser.transform).gameObject.AddComponent<Image>().color = color;

        title = Add<Text>("Title");
        TextTranslator translator = title.gameObject.AddComponent<TextTranslator>();
        translator.ruText = "Мышка";
        translator.enText = "Mouse";

        ADSComponent1 ads = Add<ADSComponent1>("Ads");
        ads.onVideoShow += () => Console.WriteLine("video shown: reward");
        ads.onVideoSkiped += () => Console.WriteLine("video skipped: no reward");
    }

    private static void BuildGameScene()
    {
        fish = Add<FIshCenterScript>("Fish center");
        fish.minFishSpeed = 0.02f;
        fish.maxFishSpeed = 0.05f;
        fish.gameObject.AddComponent<AudioSource>();
        fish.gameObject.AddComponent<AirplaneScript>();
        // The mouse is a child of the fish, so its position is the fish's plus its own, and
        // Broadcast reaches it through the fish.
        Add<Mouse>("Mouse", fish.transform).gameObject.AddComponent<SpriteRenderer>();
        fish.onMouseTap += () => Console.WriteLine("tap passed on");
    }

    // Does what the scene's control does; false where no command of the scene fits.
    private static bool Run(string[] words)
    {
        bool single = words.Length == 1;
        float value = 0;
        // number holds only for exactly two words whose second parses as a float.
        bool number = words.Length == 2 && float.TryParse(words[1], out value);
        int index = (int)value;
        // index truncates toward zero, so "count 3.7" is a number but not whole, while "back 2" is
        // whole with index 2.
        bool whole = number && index == value;

        // A live start picks the menu's commands; otherwise the game scene's are used. Lambdas
        // capture value and index, so the parsed argument reaches the call.
        Action action = start ? words[0] switch
        {
            "play" when single => start.Play,
            "exit" when single => start.Exit,
            "settings" when single => start.ShowSettingsPanel,
            "sound" when single => start.ToogleSound,
            "music" when single => start.ToogleMusic,
            "back" when whole => () => start.ChooseBack(index),
            "store" when single => start.ToGP,
            "count" when number => () => start.mouseCountSlider.value = value,
            "onscreen" when number => () => start.mousesOnScreenSlider.value = value,
            "size" when number => () => start.mousesSizeSlider.value = value,
            "mouse" when whole && index is 0 or 1 => chooser.transform.GetChild(index).GetComponent<Button>().onClick.Invoke,
            "video" when single => ADSComponent1.Instance.ShowRewardedAd,
            _ => null
        } : words[0] switch
        {
            "swim" when single => fish.StartSwim,
            "tap" when single => () => fish.mouse.gameObject.SendMessage("OnMouseDown"),
            "border" when single => () => fish.mouse.gameObject.SendMessage("OnTriggerEnter2D"),
            "frame" when whole => () =>
            {
                // "frame 3" runs three Update rounds over every object; "frame 0" runs none but
                // still counts as a known command.
                for (int i = 0; i < index; i++)
                    Broadcast("Update");
            },
            "exit" when single => Application.Quit,
            _ => null
        };

        action?.Invoke();
        // false makes Main print the "no such command" line instead of the state.
        return action != null;
    }

    private static string State()
    {
        if (start)
        {
            Transform buttons = chooser.transform;
            // check is the index of the first active check image, or -1 when none is active.
            return $"sound {Show(start.soundButton)} music {Show(start.musicButton)} panel {start.settingsPanel.activeSelf} back {Name(start.choosedBackButton.sprite)} "
                + $"check {start.checkImages.FindIndex(check => check.gameObject.activeSelf)} count {start.mouseCountText.text} onscreen {start.mousesOnScreenText.text} "
                + $"size {start.mousesSizeSlider.value:0.##} mouse {Tint(chooser.text.color)} {buttons.GetChild(0).localScale.x:0.##} {buttons.GetChild(1).localScale.x:0.##} title {title.text}";
        }

        Transform mouse = fish.mouse.transform;
        return $"mouse y {mouse.position.y:0.##} speed {fish.GetComponent<AirplaneScript>().Speed:0.##} sprite {Name(mouse.GetComponent<SpriteRenderer>().sprite)} volume {fish.GetComponent<AudioSource>().volume}";
    }

    private static string Show(Image image) => Name(image.sprite) + " " + Tint(image.color);

    private static string Tint(Color color) => $"({color.r:0.##} {color.g:0.##} {color.b:0.##})";

    /// <summary>
    /// A missing sprite shows as "none".
    /// </summary>
    private static string Name(Sprite sprite) => sprite ? sprite.name : "none";
}
