/*
 * When a Ball enters this trigger, every Bowl directly under TempObjs grows 2.5 times, and then
 * the ball and this pickup are destroyed.
 */
using UnityEngine;

public class ToolBig : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D cld)
    {
        if (cld.transform.name == "Ball")
        {
            Transform tempObjs = GameObject.Find("TempObjs").transform;
            for (int i = 0; i < tempObjs.childCount;i++)
            {
                Transform child = tempObjs.GetChild(i);
                if (child.name == "Bowl")
                {
                    // Scaling compounds, so a second pickup gives 6.25 times the first size.
                    child.localScale = child.localScale*2.5f;
                }
            }
            Destroy(cld.gameObject);
            Destroy(gameObject);
        }
    }
}
