/*
 * Turns a click into a rewarded ad that adds balls, using shared counters on the RuntimeCtrl
 * object. It does nothing once the level is passed and shows "Limited!!!" at the watch cap.
 * Otherwise it requests an ad, and its completion callback adds two balls.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AddBalls : MonoBehaviour {
    private RuntimeCtrl rt;

    // Use this for initialization
    private void Start() {
        rt = GameObject.Find("RuntimeCtrl").GetComponent<RuntimeCtrl>();
    }

    private void OnMouseDown() {
        if (rt.IsPass) {
            // 已经通关了
            return;
        }
        if (rt.AdsWatchCount >= Config.AdsWatchMax) {
            // 达到上限、禁止观看
            StartCoroutine(AddBallSuccess("Limited!!!", 2f));
            return;
        }
        MonoSingleton<AdsManager>.Instance.ShowRewardsAds(Callback);
    }

    private void Callback(ADS_REQ_CODE code) {
        if (code == ADS_REQ_CODE.COMPLETED) {
            // 防止用户在广告界面自杀
            if (!rt.IsPass) {
                rt.AdsWatchCount++;
                rt.BallNum += 2;
                StartCoroutine(AddBallSuccess("+2 Balls", 2f));
            }
        }
    }

    private IEnumerator AddBallSuccess(string s, float t) {
        rt.GameTip.text = s;
        yield return new WaitForSeconds(t);
        // The tip is cleared only if it still shows this text, so a newer tip set during the wait
        // stays.
        if (rt.GameTip.text == s) {
            rt.GameTip.text = string.Empty;
        }
    }
}
