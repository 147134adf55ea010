/*
 * On press, plays a click and counts restarts in stored prefs, setting a flag on every tenth. It
 * then stops the running success check and reinitialises the level.
 */
using UnityEngine;


public class Replay : MonoBehaviour {

    private GameObject rt;
    void Start()
    {
        rt = GameObject.Find("RuntimeCtrl");
    }
    void OnMouseDown()
    {
        MonoSingleton<AudioManager>.Instance.PlayEffect( rt,"button");
        PlayerPrefs.SetInt(Config.Ads_ABC, PlayerPrefs.GetInt(Config.Ads_ABC, 0) + 1);
        if (PlayerPrefs.GetInt(Config.Ads_ABC, 0) % 10 == 0)
        {
            PlayerPrefs.SetInt(Config.Ads_ABC_FLAG, 1);
        }
        rt.GetComponent<RuntimeCtrl>().StopCheck();
        rt.SendMessage("initScene", 0, SendMessageOptions.DontRequireReceiver);
    }
}
