/*
 * Counts balls tagged "BALL" inside the bowl trigger and shows the sibling bowl_shadow while that
 * count is above zero. An entering ball is added only after a 2-second delay, but an exit is
 * subtracted at once. The "inbowl" sound plays when a delayed entry brings the count to exactly 1.
 */
using System.Collections;
using UnityEngine;

public class BowlSuccess : MonoBehaviour {
    private Transform shadow;
    public int successBalls;
    private GameObject rt;

    private enum InOrOut {
        Null,
        In,
        Out
    }

    // Use this for initialization
    private void Start() {
        shadow = transform.parent.Find("bowl_shadow");
        rt = GameObject.Find("RuntimeCtrl");
    }

    private void OnTriggerEnter2D(Collider2D cld) {
        if (cld.tag == "BALL") {
            StartCoroutine(DelayCount());
        }
    }

    private void OnTriggerExit2D(Collider2D cld) {
        if (cld.tag == "BALL") {
            successBalls--;
            ShadowDisplay(InOrOut.Out);
        }
    }

    private IEnumerator DelayCount() {
        yield return new WaitForSeconds(2.0f);
        successBalls++;
        ShadowDisplay(InOrOut.In);
    }

    private void ShadowDisplay(InOrOut ior) {
        if (successBalls > 0) {
            shadow.localScale = Vector3.one;
        }
        else {
            shadow.localScale = Vector3.zero;
        }

        if (ior == InOrOut.In && successBalls == 1) {
            MonoSingleton<AudioManager>.Instance.PlayEffect(rt, "inbowl");
        }
    }
}
