using UnityEngine;

public class Jing : MonoBehaviour {
    private float rate;

    // Update is called once per frame
    private void Update() {
        transform.localEulerAngles += Vector3.forward * rate * 0.1f;
    }

    public void SetRate(float r) {
        rate = r;
    }
}
