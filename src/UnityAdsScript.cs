/*
 * Shows Unity Ads placements. For the rewarded placement, HandleShowResult raises onVideoShow only
 * when the view finished and onVideoSkiped for any other result. ShowAd passes no callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAdsScript : MonoBehaviour
{
    public event EmptyHandler onVideoShow, onVideoSkiped;

    public void ShowRewardedAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
            onVideoShow?.Invoke();
        else
            onVideoSkiped?.Invoke();
    }

    public void ShowAd()
    {
        Advertisement.Show("video");
    }
}
