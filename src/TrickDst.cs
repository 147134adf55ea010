/*
 * On a collision with a BALL-tagged object, moves the sibling Bowl under TempObjs before
 * destroying the parent, so the bowl survives.
 */
using UnityEngine;

public class TrickDst : MonoBehaviour {
    void OnCollisionEnter2D(Collision2D cls)
    {
        if (cls.gameObject.tag.Equals("BALL"))
        {
            transform.parent.Find("Bowl").parent = GameObject.Find("TempObjs").transform;

            Destroy(transform.parent.gameObject);

        }
    }
}
