/*
 * On click, plays the clickCard sound from the SoundCtrl object and loads the SelectLevel scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoHome : MonoBehaviour {
    private GameObject rt;

    // Use this for initialization
    private void Start() {
        rt = GameObject.Find("RuntimeCtrl");
    }

    private void OnMouseDown() {
        MonoSingleton<AudioManager>.Instance.PlayEffect(GameObject.Find("SoundCtrl"), "clickCard");
        SceneManager.LoadScene("SelectLevel");
    }
}
