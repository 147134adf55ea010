/*
 * A press on the sling marks it Touched only while balls remain, records the guide as seen and
 * removes its finger hint. RuntimeCtrl reads and resets Touched.
 */
using UnityEngine;


public class RopeCld : MonoBehaviour {

    private bool touched = false;
    private RuntimeCtrl rt;
	void Start () {
        rt=GameObject.Find("RuntimeCtrl").GetComponent<RuntimeCtrl>();
	}
	
    void OnMouseDown()
    {
        if (rt.BallNum>0)
        {
            touched = true;
            PlayerPrefs.SetInt(Config.NewPlayerGuide, 1);
            Destroy(GameObject.Find("FingerGuide"));
        }
    }
    public bool Touched
    {
        set { touched = value; }
        get { return touched; }
    }
}
