/*
 * Lays out level cards on the numbered points under LevelPoints and centres the camera on the
 * current level. Each passed level gets a card showing its saved stars, and the next unpassed
 * level gets a card with no stars. The camera's x then moves to the current level's point, kept
 * between ScreenXMin and ScreenXMax.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitLevelScene : MonoBehaviour {

    public GameObject card;
    Transform levelPoints;
    List<Transform> points = new List<Transform>();
	// Use this for initialization
	void Start () {
        levelPoints = GameObject.Find("LevelPoints").transform;
        for (int i = 0; i < Config.LevelMax; i++)
        {
            // Points are found by child name, so index i holds the point for level i+1.
            points.Add(levelPoints.Find(i+1+""));
        }
        InitCard();
        Transform mainCamera = GameObject.Find("Main Camera").transform;
        // Defaults to level 1; curLevel - 1 indexes points, so the stored value must lie from 1 to
        // LevelMax.
        int curLevel = PlayerPrefs.GetInt(Config.CurrentLevel, 1);
        Vector3 cameraPos = mainCamera.position;
        float targetX = points[curLevel - 1].position.x;
        // Clamps the camera x: with bounds -5 and 5, a point at 8 gives 5.
        if (targetX >= Config.ScreenXMin && targetX <= Config.ScreenXMax)
        {
            cameraPos.x = targetX;
        }
        else if (targetX < Config.ScreenXMin)
        {
            cameraPos.x = Config.ScreenXMin;
        }
        else if (targetX > Config.ScreenXMax)
        {
            cameraPos.x = Config.ScreenXMax;
        }
        mainCamera.position = cameraPos;
    }

    void InitCard()
    {
        int userPassLevel = PlayerPrefs.GetInt(Config.UserPassLevel, 0);
        for (int i = 0; i < userPassLevel; i++)
        {
            GameObject obj = Instantiate(card);
            obj.transform.position = points[i].position;
            obj.transform.parent = points[i];
            obj.transform.Find("LevelNum").GetComponent<TextMesh>().text = i + 1 + "";
            obj.transform.name = "" + (i + 1);
            InitStarts(obj, i + 1);
        }
        // When every level is passed there is no next card; otherwise index userPassLevel is the
        // next level to play.
        if (userPassLevel != Config.LevelMax)
        {
            GameObject obj = Instantiate(card);
            obj.transform.position = points[userPassLevel].position;
            obj.transform.parent = points[userPassLevel];
            obj.transform.Find("LevelNum").GetComponent<TextMesh>().text = userPassLevel + 1 + "";
            obj.transform.name = "" + (userPassLevel + 1);
            Destroy(obj.transform.Find("Stars").gameObject);
        }
    }

    void InitStarts(GameObject o, int i)
    {
        // Values of 3 or more keep all stars; 2 removes star_f3, 1 also removes star_f2, and 0
        // removes all three.
        int startsNum = PlayerPrefs.GetInt("Level" + i + "Stars", 0);
        if (startsNum >= 3)
        {
            //全都留着
        }
        else if (startsNum >= 2)
        {
            Destroy(o.transform.Find("Stars").Find("star_f3").gameObject);
        }
        else if (startsNum >= 1)
        {
            Destroy(o.transform.Find("Stars").Find("star_f3").gameObject);
            Destroy(o.transform.Find("Stars").Find("star_f2").gameObject);
        }
        else
        {
            Destroy(o.transform.Find("Stars").Find("star_f3").gameObject);
            Destroy(o.transform.Find("Stars").Find("star_f2").gameObject);
            Destroy(o.transform.Find("Stars").Find("star_f1").gameObject);
        }
    }
}
