/*
 * Pans the parent camera sideways while this object is dragged. Each frame shifts it by the
 * pointer's x movement times 0.01, opposite to the drag, and keeps it within the configured
 * bounds.
 */
using UnityEngine;

public class FlipScreen : MonoBehaviour {

	private bool dragFlag = false;
	private Transform cmr;
	void Start () {
		cmr = transform.parent;
	}

	Vector3 pStart;
	Vector3 mosPos;
	void OnMouseDown()
	{
		pStart = Input.mousePosition;
	}
	Vector3 temp= Vector3.zero;
	void OnMouseDrag()
	{
		
		mosPos = Input.mousePosition;
		temp.x = (pStart.x - mosPos.x) * 0.01f;
		temp.x = cmr.position.x + temp.x;
		temp.x = Mathf.Clamp(temp.x, Config.ScreenXMin, Config.ScreenXMax);
		temp.z = cmr.position.z;
		cmr.position = temp;
		pStart = mosPos;
	}
}
