/*
 * Renames its object back to "Ball" two seconds after it starts, so triggers that check for that
 * name act on it again.
 */
using System.Collections;
using UnityEngine;

public class ChangeBallName : MonoBehaviour {
    // Use this for initialization
    private void Start() {
        StartCoroutine(ChangeName());
    }

    private IEnumerator ChangeName() {
        yield return new WaitForSeconds(2.0f);
        transform.name = "Ball";
    }
}
