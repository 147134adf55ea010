/*
 * Destroys any object named Ball that enters this trigger, and this bomb as well.
 */
using UnityEngine;

public class TrickBomb : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D cld)
    {
        if (cld.transform.name == "Ball")
        {
            Destroy(cld.gameObject);
            Destroy(gameObject);
        }
    }
}
