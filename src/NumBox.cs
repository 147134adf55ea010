/*
 * Counts down hits from BALL-tagged colliders, shows the count on its child 'text' mesh and
 * destroys itself at zero. SetParam must run before any hit.
 */
using UnityEngine;

public class NumBox : MonoBehaviour {

    private int numLeft;
    private TextMesh tm;

    void Start()
    {
    }
    public void SetParam(int num)
    {
        numLeft = num;
        tm = transform.Find("text").GetComponent<TextMesh>();
        tm.text = numLeft + string.Empty;
    }
    void OnCollisionEnter2D(Collision2D cls)
    {
        if (cls.gameObject.tag.Equals("BALL"))
        {
            numLeft--;
            if (numLeft == 0)
                Destroy(gameObject);
            else
                tm.text = numLeft + string.Empty;
        }
    }
}
