/*
 * Forces a full-screen 720 by 1280 resolution when this object wakes.
 */
using UnityEngine;

public class SettingCtrl : MonoBehaviour {

    void Awake()
    {
        Screen.SetResolution(720, 1280, true);
    }
}
