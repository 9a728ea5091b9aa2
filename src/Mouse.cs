using UnityEngine;

/// <summary>
/// The figure under FIshCenterScript: reports taps and screen borders and shows the kind it is
/// given.
/// </summary>
public class Mouse : MonoBehaviour
{
    public event EmptyHandler onBorderEnter, onMouseClick;

    void OnMouseDown()
    {
        onMouseClick?.Invoke();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        onBorderEnter?.Invoke();
    }

    public void SetFishType(int index)
    {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("fish/fish_" + index);
    }
}
