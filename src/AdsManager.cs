/*
 * Wraps Unity Ads: Init starts the service once where it is supported, and ShowAdvertisements
 * plays the video placement when it is ready. ShowRewardsAds plays rewardedVideo and turns its
 * result into an ADS_REQ_CODE for the caller's handler.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
///  点击事件是否播放
/// </summary>
/// <param name="_requestCode"></param>
public delegate void AdsRequestEventHandler(ADS_REQ_CODE _requestCode);

public enum ADS_REQ_CODE
{
    NULL, // 没有设置
    FAILED, // 失败
    SKIPPED, // 跳过
    COMPLETED, // 完成
}

public class AdsManager : MonoSingleton<AdsManager>
{
    /// <summary>
    /// Holds only the latest rewarded request's handler; each new request made while the ad is
    /// ready replaces it.
    /// </summary>
    private AdsRequestEventHandler _eventHandler;
	public void Init()
    {
        if (!Advertisement.isInitialized && Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID", true);
        }
    }
    public void Init(string _id)
    {
        if (!Advertisement.isInitialized && Advertisement.isSupported)
        {
            // The second argument turns on Unity Ads test mode.
            Advertisement.Initialize(_id, true);
            Debug.Log("11111");
        }
    }

    public void ShowAdvertisements()
    {
        Debug.Log("OnShowAdvertisements");
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    /// <summary>
    /// If the placement isn't ready, nothing is shown and the handler is never called.
    /// </summary>
    public void ShowRewardsAds(AdsRequestEventHandler _handler)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            _eventHandler = _handler;
            ShowOptions _options = new ShowOptions();
            _options.resultCallback = HandlerShowResult;
            Advertisement.Show("rewardedVideo", _options);
        }
    }

    private void HandlerShowResult(ShowResult result)
    {
        // Each result maps to one code, so NULL is never sent from here.
        switch (result)
        {
            case ShowResult.Failed:
                _eventHandler(ADS_REQ_CODE.FAILED);
                break;
            case ShowResult.Skipped:
                Debug.Log("Ads Skipped");
                _eventHandler(ADS_REQ_CODE.SKIPPED);
                break;
            case ShowResult.Finished:
                Debug.Log("Ads Finished");
                _eventHandler(ADS_REQ_CODE.COMPLETED);
                break;
        }
    }
}
