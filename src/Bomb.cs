/*
 * Spawns three extra balls at the bomb's spot, then flings them outward and destroys itself when a
 * ball named "Ball" enters its trigger. Spawned and triggering balls are renamed "Ball_bomb", so
 * checks for the name "Ball" ignore them until ChangeBallName restores it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour {
    private Transform tempObjs;
    private List<Rigidbody2D> balls = new List<Rigidbody2D>();
    private RuntimeCtrl rt;

    // Use this for initialization
    private void Start() {
        rt = GameObject.Find("RuntimeCtrl").GetComponent<RuntimeCtrl>();
        tempObjs = GameObject.Find("TempObjs").transform;
        for (int i = 0; i < 3; i++) {
            GameObject ball = Instantiate(rt.ball);
            ball.transform.name = "Ball_bomb";
            ball.transform.parent = tempObjs;
            ball.transform.position = transform.position + new Vector3(Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f), 0);
            balls.Add(ball.GetComponent<Rigidbody2D>());
        }
    }

    private void OnTriggerEnter2D(Collider2D cld) {
        if (cld.transform.name == "Ball") {
            cld.transform.name = "Ball_bomb";
            cld.gameObject.AddComponent<ChangeBallName>();
            foreach (Rigidbody2D i in balls) {
                // Each axis gets a random value from -2 to 2 times 5, a force of up to ±10.
                i.AddForce(new Vector2(Random.Range(-2f, 2f), Random.Range(-2f, 2f)) * 5f);
                i.gameObject.AddComponent<ChangeBallName>();
            }

            Destroy(gameObject);
        }
    }
}
