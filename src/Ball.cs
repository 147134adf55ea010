/*
 * Plays a click sound on press, and a hit sound when the ball touches items, bowls or bars, using
 * the RuntimeCtrl object as the source.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ball : MonoBehaviour {
    private int cldCount;
    private GameObject rt;

    // Use this for initialization
    private void Start() {
        rt = GameObject.Find("RuntimeCtrl");
    }

    private void OnMouseDown() {
        MonoSingleton<AudioManager>.Instance.PlayEffect(rt, "button");
    }

    private void OnCollisionEnter2D(Collision2D cld) {
        // Counts 0, 1 and 2 pass, so each ball makes at most three hit sounds.
        if (cldCount > 2) {
            return;
        }

        if (cld.gameObject.tag.Equals("GameItems") || cld.gameObject.tag.Equals("Bowl") || cld.gameObject.tag.Equals("Bar")) {
            MonoSingleton<AudioManager>.Instance.PlayEffect(rt, "cldEffect");
            cldCount++;
        }
    }
}
