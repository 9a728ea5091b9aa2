/*
 * Holds game-wide settings and assets in static members, reading and writing most settings
 * straight to PlayerPrefs on every access instead of caching them. Init runs the loaders in a
 * fixed order and only then sets loaded, so code that checks the flag finds the Audio dictionary
 * created and stored settings re-applied. Getters return defaults when a key is absent, and the
 * setters for the mouse values clamp before storing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class StaticData
{
    /// <summary>
    /// Becomes true only at the end of Init, after every loader has returned.
    /// </summary>
    public static bool loaded = false;

    private static float sound = 0.5f, music = 0.5f;

    public static Dictionary<string, Sprite> Sprites;
    public static Dictionary<string, AudioClip> Audio;


    public static void Init()
    {
        LoadSprites();
        LoadAudio();
        LoadSettings();
        Load();
        loaded = true;
    }

    static public GameObject LoadPrefab(string name)
    {
        // Resources.Load looks under a Resources folder at Prefabs/name; the as cast gives null
        // when nothing is found there or the asset is not a GameObject.
        return Resources.Load("Prefabs/" + name) as GameObject;
    }

    static private void LoadSprites()
    {
    }
      
    public static float Sound
    {
        get
        {
            // Read from PlayerPrefs on every access, falling back to 1 when the key has never been
            // stored.
            if (PlayerPrefs.HasKey("Sound"))
                return PlayerPrefs.GetFloat("Sound");

            else

                return 1f;
        }
        set
        {
            sound = value;

            PlayerPrefs.SetFloat("Sound", value);
        }
    }

    public static float Music
    {
        get
        {
            if (PlayerPrefs.HasKey("Music"))
                return PlayerPrefs.GetFloat("Music");
            else

                return 1f;
        }
        set
        {
            music = value;
            PlayerPrefs.SetFloat("Music", value);
        }
    }




    private static void LoadAudio()
    {
        // A new empty dictionary replaces any earlier one, so calling Init again discards
        // previously added clips.
        Audio = new Dictionary<string, AudioClip>();
    }
    public static void Save()
    {

    }

    public static void SaveSettings()
    {
        // Writing through the getters stores 1 for a setting that was never set, since 1 is their
        // fallback.
        PlayerPrefs.SetFloat("Sound", Sound);
        PlayerPrefs.SetFloat("Music", Music);
    }

    public static void Load()
    {
        LoadDefault();
    }

    public static void LoadSettings()
    {
        if (PlayerPrefs.HasKey("Sound"))
            Sound = PlayerPrefs.GetFloat("Sound");

        if (PlayerPrefs.HasKey("Music"))
            Music = PlayerPrefs.GetFloat("Music");
    }

    public static void LoadDefault()
    {
        
    }

    public static void Clear()
    {

        // Removes every key, settings included, so afterwards the getters fall back to 1, 3 and
        // 0.2; Save then writes the change to disk.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    public static int MouseCount {

        get
        {
            if (PlayerPrefs.HasKey("MCount"))
                return PlayerPrefs.GetInt("MCount");

            else

                return 3;
        }

        set
        {
            // Clamps to 1..15 before storing, so 20 is stored as 15 and 0 as 1; a value already in
            // storage is returned as is.
            if (value > 15)
            {
                value = 15;
            }

            if (value < 1)
            {
                value = 1;
            }
              

            PlayerPrefs.SetInt("MCount", value);
        }
    }
    public static int MouseOnScreenCount
    {

        get
        {
            // The key string must stay identical in the getter and the setter, or reads will miss
            // what was written.
            if (PlayerPrefs.HasKey("OnScreenCOunt"))
                return PlayerPrefs.GetInt("OnScreenCOunt");

            else

                return 3;
        }

        set
        {
            if (value > 15)
            {
                value = 15;
            }

            if (value < 1)
            {
                value = 1;
            }


            PlayerPrefs.SetInt("OnScreenCOunt", value);
        }
    }

    public static float MouseSize 
    {
        get
        {
            if (PlayerPrefs.HasKey("MouseSize"))
                return PlayerPrefs.GetFloat("MouseSize");

            else

                return 0.2f;
        }

        set
        {
            // Clamps to 0.2..0.6, so 0.7 is stored as 0.6 and 0.1 as 0.2.
            if (value > 0.6f)
            { 
                value = 0.6f;
            }

            if (value < 0.2f)
            {
                value = 0.2f;
            }

            PlayerPrefs.SetFloat("MouseSize",value);
        }
    }

    public static bool isRussian()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            return true;
        }

        return false;

    }
}
