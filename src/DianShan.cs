/*
 * Spins the child xuanzhuan 10 degrees each frame. Any object named "Ball" that enters the trigger
 * is pushed horizontally with a force of 5, away from the center on the side it is on.
 */
using UnityEngine;

public class DianShan : MonoBehaviour {
    private Transform xuanzhuan;

    // Use this for initialization
    private void Start() {
        xuanzhuan = transform.Find("xuanzhuan");
    }

    // Update is called once per frame
    private void Update() {
        xuanzhuan.localEulerAngles += Vector3.forward * 10f;
    }

    private void OnTriggerEnter2D(Collider2D cld) {
        if (cld.transform.name == "Ball") {
            if (cld.transform.position.x > transform.position.x) {
                cld.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 5f);
            }
            else {
                cld.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 5f);
            }
        }
    }
}
