/*
 * Drives a start menu. It sets the sound and music toggle sprites from StaticData values, marks
 * the chosen background and loads its sprite, and fills three sliders and their labels from
 * StaticData. Start refreshes the toggles and background, and when the "show" preference is 1 it
 * resets it to 0 and calls ADSComponent1.Instance.ForShow. The slider handlers write values back
 * to StaticData. The mustChangeSliders flag stops them from writing back the values that
 * SetChoosedBack loads. ChooseBack saves a background index under "BCK" and applies it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartSceneScript : MonoBehaviour
{

    public GameObject settingsPanel;
    public Image soundImage;
    public List<Image> checkImages;
    public Image background;
    public Image settingsBackground;
    public Image choosedBackButton;

    public GameObject yellowLogoImage;
    public GameObject pinkLogoImage;

    public Image soundButton;
    public Image musicButton;

    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    public List<Text> titles;

    /// <summary>
    /// SetChoosedBack and the three slider handlers share this flag; while it is false, the next
    /// handler only sets it back to true.
    /// </summary>
    private bool mustChangeSliders = true;

    public Slider mouseCountSlider;
    public Slider mousesOnScreenSlider;
    public Slider mousesSizeSlider;

    public Text mouseCountText;
    public Text mousesOnScreenText;

    void Start()
    {
        SetSettingsState();
        SetChoosedBack();

        // Resetting the preference to 0 before calling ForShow means the call runs once each time
        // the preference is set to 1.
        if (PlayerPrefs.GetInt("show")==1)
        {
            PlayerPrefs.SetInt("show",0);
            ADSComponent1.Instance.ForShow();
        }

    }

    void Update()
    {
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void ShowSettingsPanel()
    {
        SetSettingsState();
        settingsPanel.SetActive(true);
    }

    /// <summary>
    /// Any value above zero counts as on; zero or below shows the off sprite.
    /// </summary>
    public void SetSettingsState()
    {
        if (StaticData.Sound > 0)
            soundButton.sprite = soundOnSprite;
        else
            soundButton.sprite = soundOffSprite;

        if (StaticData.Music > 0){
            musicButton.sprite = musicOnSprite;
        }
        else{
            musicButton.sprite = musicOffSprite;
        }
    }

    

    /// <summary>
    /// Any positive value becomes 0 and any other value becomes 1, then the sprites are refreshed.
    /// </summary>
    public void ToogleSound()
    {
        if (StaticData.Sound > 0)
            StaticData.Sound = 0;
        else
            StaticData.Sound = 1;

        SetSettingsState();
    }

    public void ToogleMusic()
    {
        if (StaticData.Music > 0)
            StaticData.Music = 0;
        else
            StaticData.Music = 1;

        SetSettingsState();
    }

    public void Play()
    {
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1);
    }

    public void SetChoosedBack()
    {
        // A missing "BCK" key falls back to index 0.
        int backIndex = 0;

        if (!PlayerPrefs.HasKey("BCK"))
            backIndex = 0;
        else
            backIndex = PlayerPrefs.GetInt("BCK");

        // Only the check image whose list position equals backIndex is shown; an index outside the
        // list hides all of them.
        for (int i = 0; i < checkImages.Count; i++)
        {
            checkImages[i].gameObject.SetActive(i == backIndex);
        }

        // Sprite names are one-based, so index 0 loads back_1 and index 1 loads back_2.
        choosedBackButton.sprite = Resources.Load<Sprite>("new_art/02_screen_settings/back_" + (backIndex + 1).ToString());

        if (backIndex == 1)
        {
            musicButton.color = Color.white;
            soundButton.color = Color.white;
        }

        // Clearing the flag makes the next slider change handler skip saving and set the flag back
        // to true, so loading saved values is not written back. An unchanged value runs no handler,
        // so the flag is set back at the end.
        mustChangeSliders = false;
        mousesOnScreenSlider.value = StaticData.MouseOnScreenCount;
        mousesOnScreenText.text = ((int)mousesOnScreenSlider.value).ToString();

        mustChangeSliders = false;
        mouseCountSlider.value = StaticData.MouseCount;
        mouseCountText.text = ((int)mouseCountSlider.value).ToString();

        mustChangeSliders = false;
        mousesSizeSlider.value = StaticData.MouseSize;
        mustChangeSliders = true;
    }

    public void ChooseBack(int backIndex)
    {
        // Saving first lets SetChoosedBack read the new index from PlayerPrefs.
        PlayerPrefs.SetInt("BCK", backIndex);
        SetChoosedBack();
    }

    public void ToGP()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=BriteTix");
    }



    public void OnMouseCountSliderChange()
    {
        if (!mustChangeSliders)
        {
            mustChangeSliders = true;
            return;
        }

        // The slider value is truncated to a whole number, so 3.7 is stored as 3.
        StaticData.MouseCount = (int)mouseCountSlider.value;
        mouseCountText.text = ((int)mouseCountSlider.value).ToString();
    }

    public void OnMouseOnScreenliderChange()
    {
        if (!mustChangeSliders)
        {
            mustChangeSliders = true;
            return;
        }

        StaticData.MouseOnScreenCount = (int)mousesOnScreenSlider.value;
        mousesOnScreenText.text = ((int)mousesOnScreenSlider.value).ToString();
    }

    public void OnMouseSizeSkiderChange()
    {
        if (!mustChangeSliders)
        {
            mustChangeSliders = true;
            return;
        }

        // Size keeps the float value, unlike the two count sliders.
        StaticData.MouseSize = mousesSizeSlider.value;
    }
}
