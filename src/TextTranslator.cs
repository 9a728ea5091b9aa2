/*
 * Sets the Text component on the same object once at start, to ruText under a Russian system
 * language and to enText otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTranslator : MonoBehaviour
{
    public string ruText, enText;

    private void Start()
    {
        Text t = GetComponent<Text>();
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            t.text = ruText;
        }

        else

        {
            t.text = enText;
        }
    }
}
