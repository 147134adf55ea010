/*
 * Initialises ads on start and, if the saved flag is 1, clears it and shows a video ad after two
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitAds : MonoBehaviour {
    void Start()
    {
        MonoSingleton<AdsManager>.Instance.Init("YOUR_GAME_ID");
        if (PlayerPrefs.GetInt(Config.Ads_ABC_FLAG) == 1)
        {
            // The flag is cleared first, so each time it is set only one ad is shown.
            PlayerPrefs.SetInt(Config.Ads_ABC_FLAG, 0);
            StartCoroutine(Show());
        }
    }
    IEnumerator Show()
    {
        yield return new WaitForSeconds(2f);
        MonoSingleton<AdsManager>.Instance.ShowAdvertisements();
    }
}
