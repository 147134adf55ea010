/*
 * Swings the object around its z axis by rate×0.1 degrees per frame. It reverses whenever the
 * angle rises above a−max or falls below b−max, and SetRateAndMax supplies all four values.
 */
using UnityEngine;

public class DanBai : MonoBehaviour {
    private float rate;
    private float max;
    private float a;
    private float b;

    // Update is called once per frame
    private void Update() {
        if (transform.localEulerAngles.z > a - max || transform.localEulerAngles.z < b - max) {
            rate = -rate;
        }

        transform.localEulerAngles += Vector3.forward * rate * 0.1f;
    }

    public void SetRateAndMax(float r, float m, float m1, float m2) {
        rate = r;
        max = m;
        a = m1;
        b = m2;
    }
}
