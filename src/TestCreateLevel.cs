/*
 * On click, writes the Shootor position and this object's children (names, positions, scales,
 * angles) as one semicolon-separated record. It shows the record in this object's TextMesh and
 * logs it, then logs endpoint data for each Trick_move child.
 */
using UnityEngine;

/// <summary>
/// 关卡编辑器使用
/// </summary>
public class TestCreateLevel : MonoBehaviour {
    void OnMouseDown()
    {
        Transform shootor = GameObject.Find("Shootor").transform;
        string shootStr = shootor.position.x + ";" + shootor.position.y + ";" + shootor.position.z + ";";
        string tempName = string.Empty;
        string tempPos = string.Empty;
        string tempScale = string.Empty;
        string tempAngle = string.Empty;
        for (int i = 0;i< transform.childCount;i++)
        {
            Transform child = transform.GetChild(i);
            tempName += child.name + ";";
            tempPos += child.position.x + ";"+ child.position.y + ";"+child.position.z+";";
            tempScale += child.localScale.x + ";" + child.localScale.y + ";" + child.localScale.z + ";";
            tempAngle += child.localEulerAngles.x + ";" + child.localEulerAngles.y + ";" + child.localEulerAngles.z + ";";
        }
        // Values are grouped by kind, not per child: two children give both names, then six
        // position numbers, then six scale numbers and six angle numbers.
        GetComponent<TextMesh>().text = "\"1;5;"+shootStr+ transform.childCount + ";"+tempName+ tempPos + tempScale + tempAngle + "2;\",";
        Debug.Log(GetComponent<TextMesh>().text);
        string trickdata = string.Empty;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.name == "Trick_move")
            {
                Vector3 one = child.Find("one").position;
                Vector3 two = child.Find("two").position;
                // Each moving trick adds its two endpoint world positions, followed by a fixed
                // 4;5;.
                trickdata += one.x + ";"+one.y+";"+one.z+";"   +  two.x + ";" + two.y + ";" + two.z + ";" +  "4;5;";
            }
        }
        Debug.Log(trickdata);
    }
}
