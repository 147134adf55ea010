/*
 * Quits on a second Escape press: the first press shows a prompt on this object's TextMesh and
 * starts a timer that arms quitting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameQuit : MonoBehaviour {

    bool flag=false;
    TextMesh tm;
    void Start()
    {
        tm = gameObject.GetComponent<TextMesh>();
        tm.text = string.Empty;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!flag)
            {
                tm.text = "Click Back Again To Exit Game!";
                StartCoroutine(ResetFlag());
            }
            else
            {
                Application.Quit();
            }
        }

    }
	/// <summary>
	/// Quitting is armed from 0.2 s to 2.7 s after the first press, and the prompt is cleared at
	/// 2.2 s.
	/// </summary>
	System.Collections.IEnumerator ResetFlag()
	{
		yield return new WaitForSeconds(0.2f);
        flag = true;
        yield return new WaitForSeconds(2f);
        tm.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        flag = false;
	}
}
