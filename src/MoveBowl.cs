/*
 * Moves this object back and forth between two points. SetParams sets the x limits, the start
 * position and the heading, and Update reverses the heading whenever x leaves the limits.
 */
using UnityEngine;

public class MoveBowl : MonoBehaviour {

    private Vector3 startPos, endPos;
    private Vector3 dir=Vector3.zero;
    private float speed,speedT,xMax,xMin;
    void Update()
    {
        // The sign factor makes both branches head back inside the limits: for start (2,0) and end
        // (-2,0), passing x 2 heads toward the end and passing -2 heads toward the start.
        if (transform.position.x > xMax)
        {
            dir = Vector3.Normalize(endPos - startPos) * Mathf.Sign(startPos.x - endPos.x);
        }
        else if (transform.position.x < xMin)
        {
            dir = Vector3.Normalize(startPos - endPos) * Mathf.Sign(startPos.x - endPos.x);
        }
            transform.position +=dir * speedT *0.003f;
    }
    public void SetParams(Vector3 sp, Vector3 ep, float spd)
    {
        startPos = sp;
        endPos = ep;
        speed = spd;
        speedT = speed;
        xMax = sp.x;
        xMin = ep.x;
        if (xMax < ep.x)
        {
            xMax = ep.x;
            xMin = sp.x;
        }
        transform.position = sp;
        Vector3 dir = Vector3.Normalize(endPos - startPos);
        this.dir = dir;
        float curAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        transform.localEulerAngles += new Vector3(0f, 0f, curAngle);
    }
}
