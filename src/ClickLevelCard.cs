/*
 * Starts the level whose number is this card's object name, on release, if it is at most one past
 * the highest passed level.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
public class ClickLevelCard : MonoBehaviour {

	void OnMouseUp () {
        int index=int.Parse(transform.name);
        if (index <= PlayerPrefs.GetInt(Config.UserPassLevel) + 1)
        {
            PlayerPrefs.SetInt(Config.CurrentLevel, index);
            MonoSingleton<AudioManager>.Instance.PlayEffect(GameObject.Find("SoundCtrl"), "clickCard");
            UnityEngine.SceneManagement.SceneManager.LoadScene("SceneGame");
        }
	}
}
