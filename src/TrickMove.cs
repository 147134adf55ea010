/*
 * Spawns moving obstacles: SetParams stores two endpoints, a speed and a period, then starts a
 * coroutine that keeps creating trickPref copies under TempObjs. Each copy gets a Move component
 * with those values and is destroyed after 30 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrickMove : MonoBehaviour {

    Vector3 startPos;
    Vector3 endPos;
    float speed;
    float createCycle;
    public GameObject trickPref;
	// Use this for initialization
	void Start () {
    }

    IEnumerator CreateMoveTrick()
    {
        while (true)
        {
            GameObject go = Instantiate(trickPref);
            // TestCreateLevel looks for children by this name when it logs trick endpoints.
            go.transform.name = "Trick_move";
            go.transform.parent = GameObject.Find("TempObjs").transform;
            Move m = go.AddComponent<Move>();
            m.SetParams(startPos, endPos, speed);
            Destroy(go, 30f);
            yield return new WaitForSeconds(createCycle);
        }
        
    }

    /// <summary>
    /// Each call starts another spawn loop, and all loops read these shared fields.
    /// </summary>
    public void SetParams(Vector3 sP, Vector3 eP,float spd, float cc)
    {
        startPos = sP;
        endPos = eP;
        speed = spd;
        createCycle = cc;
        StartCoroutine(CreateMoveTrick());
    }
}
