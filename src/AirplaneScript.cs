using UnityEngine;

/// <summary>
/// The fish's engine: moves its object up by Speed each frame, so Speed 0 holds it still.
/// </summary>
public class AirplaneScript : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        transform.Translate(Vector3.up * Speed);
    }
}
