/*
 * Moves this object every frame from its start point along the start-to-end direction at speed ×
 * 0.003, turned in z to face that way. SetParams must run first.
 */
using UnityEngine;

public class Move : MonoBehaviour {

    private float speed;
	private Vector3 startPos,endPos;
	void Update () {
		transform.position +=Vector3.Normalize(endPos-startPos)*speed*0.003f;
	}
	public void SetParams(Vector3 sp,Vector3 ep,float spd){
		startPos = sp;
		endPos = ep;
		speed=spd;
		transform.position = sp;
		Vector3 dir = Vector3.Normalize(endPos-startPos);
		float curAngle = Mathf.Atan2(dir.y,dir.x)* Mathf.Rad2Deg;
		transform.localEulerAngles += new Vector3(0f,0f,curAngle);
	}
}
