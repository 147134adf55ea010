/*
 * Moves to the next level on click. Below LevelMax, the stored level (1 if unset) is raised,
 * checks are stopped, and RuntimeCtrl gets an initScene message to rebuild the scene. At LevelMax,
 * SelectLevel loads instead, and the game tip is cleared either way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoNext : MonoBehaviour {
    private GameObject rt;

    // Use this for initialization
    private void Start() {
        rt = GameObject.Find("RuntimeCtrl");
    }

    private void OnMouseDown() {
        int currentLevel = PlayerPrefs.GetInt(Config.CurrentLevel, 1);
        if (currentLevel < Config.LevelMax) {
            PlayerPrefs.SetInt(Config.CurrentLevel, currentLevel + 1);
            rt.GetComponent<RuntimeCtrl>().StopCheck();
            rt.SendMessage("initScene", 0, SendMessageOptions.DontRequireReceiver);
        }
        else {
            SceneManager.LoadScene("SelectLevel");
        }

        rt.GetComponent<RuntimeCtrl>().GameTip.text = string.Empty;
    }
}
