using UnityEngine;
using UnityEngine.SceneManagement;

public delegate void EmptyHandler();

public class UnityAdsScript : MonoBehaviour
{
    /// <summary>
    /// Neither event is raised anywhere in this class.
    /// </summary>
    public event EmptyHandler onVideoShow, onVideoSkiped;

    public void ShowRewardedAd()
    {
    }

    public void ShowAd()
    {
    }
}
