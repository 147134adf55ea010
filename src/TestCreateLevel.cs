/*
 * On click, writes the Shootor position and this object's children (names, positions, scales,
 * angles) as one semicolon-separated record. It shows the record in this object's TextMesh and
 * logs it, then logs endpoint data for each Trick_move child.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// 关卡编辑器使用
/// </summary>
public class TestCreateLevel : MonoBehaviour {
    void OnMouseDown()
    {
        Transform shootor = GameObject.Find("Shootor").transform;
        string shootStr = shootor.position.x.ToString(CultureInfo.InvariantCulture) + ";" + shootor.position.y.ToString(CultureInfo.InvariantCulture) + ";" + shootor.position.z.ToString(CultureInfo.InvariantCulture) + ";";
        string tempName = string.Empty;
        string tempPos = string.Empty;
        string tempScale = string.Empty;
        string tempAngle = string.Empty;
        for (int i = 0;i< transform.childCount;i++)
        {
            Transform child = transform.GetChild(i);
            tempName += child.name + ";";
            tempPos += child.position.x.ToString(CultureInfo.InvariantCulture) + ";"+ child.position.y.ToString(CultureInfo.InvariantCulture) + ";"+child.position.z.ToString(CultureInfo.InvariantCulture)+";";
            tempScale += child.localScale.x.ToString(CultureInfo.InvariantCulture) + ";" + child.localScale.y.ToString(CultureInfo.InvariantCulture) + ";" + child.localScale.z.ToString(CultureInfo.InvariantCulture) + ";";
            tempAngle += child.localEulerAngles.x.ToString(CultureInfo.InvariantCulture) + ";" + child.localEulerAngles.y.ToString(CultureInfo.InvariantCulture) + ";" + child.localEulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";";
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
                trickdata += one.x.ToString(CultureInfo.InvariantCulture) + ";"+one.y.ToString(CultureInfo.InvariantCulture)+";"+one.z.ToString(CultureInfo.InvariantCulture)+";"   +  two.x.ToString(CultureInfo.InvariantCulture) + ";" + two.y.ToString(CultureInfo.InvariantCulture) + ";" + two.z.ToString(CultureInfo.InvariantCulture) + ";" +  "4;5;";
            }
        }
        Debug.Log(trickdata);
    }
}
