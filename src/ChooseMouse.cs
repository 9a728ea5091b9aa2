/*
 * Shows which of the first two child buttons is chosen by scaling the others to half size, tints
 * the text with the chosen button's image color and saves its sibling index under "mouseColor".
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseMouse : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        Button[] btns = new Button[]{ transform.GetChild(0).GetComponent<Button>(), transform.GetChild(1).GetComponent<Button>() };

        foreach (Button btn in btns)
        {
            btn.onClick.RemoveAllListeners();

            btn.onClick.AddListener(() => {
                chooseMouse(btn.transform);
            });

        }

        // A missing key reads as 0, which selects the first button; stored values must be 0 or 1
        // to index this two-element array.
        Transform btnTransform = btns[PlayerPrefs.GetInt("mouseColor")].transform;
        chooseMouse(btnTransform);
    }

    private void chooseMouse(Transform btnTransform)
    {
        foreach (Transform transform in GetComponentInChildren<Transform>())
        {
            StartCoroutine(animationScale(transform, transform != btnTransform));
        }

        text.color = btnTransform.GetComponent<Image>().color;
        PlayerPrefs.SetInt("mouseColor", btnTransform.GetSiblingIndex());

    }

    private System.Collections.IEnumerator animationScale(Transform obj, bool minus)
    {
        float time = 0.0f;
        while (time < 1.0f)
        {
            // Time reaches 1 after about 0.25 seconds, and lerping from the current scale then
            // lands exactly on 0.5 or 1.
            time += Time.deltaTime / 0.25f;
            obj.localScale = Vector3.Lerp(obj.localScale, Vector3.one * (minus ? 0.5f : 1), time);

            yield return null;
        }

    }
}
