/*
 * Turns the object by rate×0.1 degrees per frame, and once SetRate is called, an object named
 * FengChe_R also reverses direction every 12 seconds.
 */
using System.Collections;
using UnityEngine;

public class FengChe : MonoBehaviour {
    private float rate;

    // Update is called once per frame
    private void Update() {
        transform.localEulerAngles += Vector3.forward * rate * 0.1f;
    }

    public void SetRate(float r) {
        rate = r;
        if (transform.name == "FengChe_R") {
            StartCoroutine(ChangeDir());
        }
    }

    private IEnumerator ChangeDir() {
        while (true) {
            yield return new WaitForSeconds(12f);
            rate = -rate;
        }
    }
}
