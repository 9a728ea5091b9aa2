/// <summary>
/// The start scene's ad object, reached through Instance once it is awake.
/// </summary>
public class ADSComponent1 : UnityAdsScript
{
    public static ADSComponent1 Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ForShow()
    {
        ShowAd();
    }
}
