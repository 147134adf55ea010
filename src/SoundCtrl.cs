/*
 * Starts the looping music_bg track on this object's AudioSource at start.
 */
using UnityEngine;

public class SoundCtrl : MonoBehaviour {
	
    void Start () {
        MonoSingleton<AudioManager>.Instance.PlayMusic(gameObject, "music_bg");
	}
}
