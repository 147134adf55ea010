/*
 * Runs one slingshot level. Start caches scene objects and calls initScene, which reads the
 * current level's semicolon-separated string, spawns its objects under TempObjs and starts a
 * two-second success check. Once RopeCld reports the sling touched, Update lets the player pull a
 * new ball within a radius around the shooter and launches it on release with force scaled by pull
 * distance. Setting BallNum redraws the ball icons and the star count. When every bowl has caught
 * a ball, DoPass stores progress and best stars and pulses the next button; Replay stops the check
 * and calls initScene again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;


public class RuntimeCtrl : MonoBehaviour {
    /// <summary>
    /// World-space pointer position with z zeroed, used while pulling.
    /// </summary>
    private Vector3 MousePos;
    /// <summary>
    /// Prefab used both for shot balls and, stripped of physics, for the remaining-ball icons.
    /// </summary>
    public GameObject ball;


    /// <summary>
    /// Ball currently held in the sling; null when nothing is being pulled, which is how Update
    /// knows to spawn one.
    /// </summary>
    private GameObject currentBall;
    /// <summary>
    /// currentStars is derived from ballNum by InitStars and saved as the level's best on pass.
    /// </summary>
    private int ballNum=0, currentStars=0;
    private RopeCld ropeCldctrl;
    private LineRenderer LineL,LineR;
    private BoxCollider2D ropeCld2d;
    private Transform shootor;
	/// <summary>
	/// Half the distance between the two rope anchors; it sets the pull limit and the sling
	/// collider width.
	/// </summary>
	private float ropeRadius;
    private Transform strengState;
     private Transform strengthBar;
     private Transform statusBar;
     /// <summary>
     /// While true, stops Update, ends the success check loop and keeps the next-button pulse
     /// running.
     /// </summary>
     [HideInInspector]
     public bool IsPass = false;
     //障碍物prefab
     public GameObject bowlPref, trickPref, trick_FPref, fengChePref,fengCheRPref,trickBombPref, danBaiPref, trickDYPref, trickDYLPref, jingPref, dianshanPref, TrickMovePref,MoveBowlPref,ToolBigPref,BombPref,numBoxPref;

	 /// <summary>
	 /// Success markers of every Bowl and MoveBowl spawned this level; all of them must hold a ball
	 /// to pass.
	 /// </summary>
	 List<BowlSuccess> bowlSuccess = new List<BowlSuccess>();//一个关卡的目标栏集合
     /// <summary>
     /// Last clamped ball position while held; the launch direction is taken from here toward the
     /// shooter.
     /// </summary>
     Vector3 LastPos = Vector3.zero;



     float strengthStep = 1;
     int strengthFlag = 1;
    /// <summary>
    /// Read from the last field of the level string.
    /// </summary>
    private float showADtimes;

     /// <summary>
     /// Parent of everything spawned per level and of shot balls, so one sweep clears a level.
     /// </summary>
     private Transform tempObjs;

     Transform replay;
     Transform next;
     Transform nextImg;

     void Awake()
     {
     }
	void Start () {
         //初始化
        statusBar = GameObject.Find("StatusBar").transform;
        // Scene objects are found by name, so they must exist before initScene runs below.
        stars = statusBar.Find("bg_top/Stars");
        shootor = GameObject.Find("Shootor").transform;
        tempObjs = GameObject.Find("TempObjs").transform;
		LineL = shootor.Find("RopeL").transform.GetComponent<LineRenderer>();
		LineR = shootor.transform.Find("RopeR").transform.GetComponent<LineRenderer>();
        ropeCldctrl = GameObject.Find("Shootor").GetComponent<RopeCld>();
        ropeCld2d = GameObject.Find("Shootor").GetComponent<BoxCollider2D>();
        strengState = GameObject.Find("StrengState").transform;
        strengthBar = GameObject.Find("StrengthBar").transform;

        gameTip = GameObject.Find("gameTip").GetComponent<TextMesh>();

        replay = GameObject.Find("replay").transform;
        next = GameObject.Find("next").transform;
        nextImg = next.Find("nextImg");



        nextImg.localScale = Vector3.zero;
        GameTip.GetComponent<Renderer>().sortingOrder = 5;//控制层
        initScene();
        // Players who already grabbed the sling once never see the finger hint again.
        if (PlayerPrefs.GetInt(Config.NewPlayerGuide, 0) == 1)
        {
            Destroy(GameObject.Find("FingerGuide"));
        }

    }
    /// <summary>
    /// Resets state and rebuilds the current level. It runs from Start and again from Replay, which
    /// stops the previous check first.
    /// </summary>
    void initScene()
    {
        GameTip.text = string.Empty;
        adsWatchCount = 0;
        IsPass = false;
        ropeCldctrl.Touched = false;
        replay.transform.localScale = Vector3.one;
        nextImg.localScale = Vector3.zero;
        // Clears the previous level's objects and any ball still flying.
        DestoryTempObjs();
        //防止上一局留下bowlSuccess
        bowlSuccess.Clear();
        #region 初始化星星，血量和关卡信息

        // Stored levels are 1-based and default to 1, while the level data is indexed from 0.
        int levelNum =PlayerPrefs.GetInt(Config.CurrentLevel,1) - 1;//热切换当前level
        string levelStr =LevelConfig.GetLelelData(levelNum);
        // The code reads, in order: label, ball count, shooter x y z, object count n, n type
        // names, then n positions, n scales and n rotations as xyz triples, and one trailing
        // number.
        string[] arr = levelStr.Split(';');

        // Show every star before BallNum below hides the ones not earned.
        for(int i=0;i<stars.childCount;i++)
        {
            stars.GetChild(i).localScale = Vector3.one;
        }
        statusBar.Find("bg_top/char_level/level_num").GetComponent<TextMesh>().text = arr[0];
        // Setting BallNum draws the ball icons and sets currentStars from the starting count.
        BallNum = int.Parse(arr[1]);
        InitHearts(BallNum);
        // Invariant culture keeps '.' as the decimal point regardless of device locale.
        shootor.position = new Vector3(float.Parse(arr[2], CultureInfo.InvariantCulture),float.Parse(arr[3], CultureInfo.InvariantCulture),float.Parse(arr[4], CultureInfo.InvariantCulture));

        // Index 0 is the rope end that follows the ball; at rest it sits on the shooter centre.
        LineL.SetPosition(0, shootor.position);
        LineR.SetPosition(0, shootor.position);

        // The anchors sit diagonally from the shooter: left at (-d, +d) and right at (+d, -d),
        // where d is Config.Rope_detla.
        Vector3 ropePosL = shootor.position + new Vector3(-1 * Config.Rope_detla, Config.Rope_detla, 0);
        Vector3 ropePosR = shootor.position + new Vector3(1 * Config.Rope_detla, -1 * Config.Rope_detla, 0);

        LineL.SetPosition(1, ropePosL);
        LineR.SetPosition(1, ropePosR);
        shootor.Find("L_UI").position = ropePosL;
        shootor.Find("R_UI").position = ropePosR;
        // The anchors are 2√2·d apart, so the radius is √2·d; for d 0.5 that is about 0.707.
        ropeRadius =Vector2.Distance(LineR.GetPosition(1),LineL.GetPosition(1))/2;

        // The sling's click area is four radii wide and three rope widths tall.
        ropeCld2d.size = new Vector2(ropeRadius*4,Config.RopeWidth*3);

        //标记物体数量
        var fengCheIndex = 0;
        // The per-type counters give each FengChe, DanBai, Jing, NumBox, Trick_move and MoveBowl
        // its 1-based slot in that type's own parameter string. FengChe and FengChe_R share one
        // counter.
        var bowlIndex = 0;
        var danBaiIndex = 0;
        var jingIndex = 0;
        var tickMoveIndex = 0;
        var numBoxIndex = 0;
        var numBowlIndex = 0;

        // Object count n fixes where the position, scale and rotation blocks begin.
        int len = int.Parse(arr[5]);
        for (int i = 0; i < len; i++)
        {
            //prefab==name
            GameObject gm;
            // Type names map to prefabs; unknown names fall back to a plain Trick.
            switch (arr[6+i])
            {
                case "Bowl":
                    gm = Instantiate(bowlPref);
                    gm.transform.name = "Bowl";
                    // Each bowl's success child is registered so CheckSuccess can require a ball
                    // in it.
                    bowlSuccess.Add(gm.transform.Find("success").GetComponent<BowlSuccess>());
                    break;
                case "Trick":
                    gm = Instantiate(trickPref);
                    gm.transform.name = "Trick";
                    break;
                case "Trick_F":
                    gm = Instantiate(trick_FPref);
                    gm.transform.name = "Trick_F";
                    break;
                case "FengChe":
                    gm = Instantiate(fengChePref);
                    fengCheIndex++;
                    gm.transform.name = "FengChe";
                    InitFengChe(gm, fengCheIndex, levelNum);
                    break;
                case "FengChe_R":
                    gm = Instantiate(fengCheRPref);
                    fengCheIndex++;
                    gm.transform.name = "FengChe_R";
                    InitFengChe(gm, fengCheIndex, levelNum);
                    break;

                case "DanBai":
                    gm = Instantiate(danBaiPref);
                    danBaiIndex++;
                    gm.transform.name = "DanBai";
                    InitDanBai(gm, danBaiIndex, levelNum);
                    break;
                case "Trick_dy":
                    gm = Instantiate(trickDYPref);
                    gm.transform.name = "Trick_dy";
                    break;
                case "Trick_dy_light":
                    gm = Instantiate(trickDYLPref);
                    gm.transform.name = "Trick_dy_light";
                    break;
                case "Jing":
                    gm = Instantiate(jingPref);
                    jingIndex++;
                    gm.transform.name = "Jing";
                    InitJing(gm, jingIndex, levelNum);
                    break;
                case "NumBox":
                    gm = Instantiate(numBoxPref);
                    numBoxIndex++;
                    gm.transform.name = "NumBox";
                    InitNumBox(gm, numBoxIndex, levelNum);
                    break;
                case "DianShan":
                    gm = Instantiate(dianshanPref);
                    gm.transform.name = "DianShan";
                    // Some types get their behaviour component added here rather than from the
                    // prefab.
                    gm.AddComponent<DianShan>();
                    break;

                case "Trick_move":
                    gm = Instantiate(TrickMovePref);
                    tickMoveIndex++;
                    gm.transform.name = "Trick_move";
                    InitTrickMove(gm,tickMoveIndex,levelNum);
                    break;
                case "MoveBowl":
                    gm = Instantiate(MoveBowlPref);
                    numBowlIndex++;
                    gm.transform.name = "MoveBowl";
                    // A moving bowl's success child sits under its Bowl child.
                    bowlSuccess.Add(gm.transform.Find("Bowl/success").GetComponent<BowlSuccess>());
                    InitMoveBowl(gm, numBowlIndex, levelNum);
                    break;
                case "ToolBig":
                    gm = Instantiate(ToolBigPref);
                    gm.AddComponent<ToolBig>();
                    gm.transform.name = "ToolBig";
                    break;
                case "Bomb":
                    gm = Instantiate(BombPref);
                    gm.AddComponent<Bomb>();
                    gm.transform.name = "Bomb";
                    break;
                case "Trick_bomb":
                    gm = Instantiate(trickBombPref);
                    gm.AddComponent<TrickBomb>();
                    gm.transform.name = "Trick_bomb";
                    break;
                default:
                    gm = Instantiate(trickPref);
                    gm.transform.name = "Trick";
                    break;
            }
            // Object i's triple starts at 6+n+3i. For n 2, the positions fill indices 8–13, the
            // scales 14–19 and the rotations 20–25.
            gm.transform.position = new Vector3(float.Parse(arr[5+len+i*3+1], CultureInfo.InvariantCulture), float.Parse(arr[5 + len + i * 3 + 2], CultureInfo.InvariantCulture), float.Parse(arr[5 + len + i * 3 + 3], CultureInfo.InvariantCulture));
            gm.transform.localScale = new Vector3(float.Parse(arr[5 + len+len*3 + i * 3 + 1], CultureInfo.InvariantCulture), float.Parse(arr[5 + len + len * 3 + i * 3 + 2], CultureInfo.InvariantCulture), float.Parse(arr[5 + len + len * 3 + i * 3 + 3], CultureInfo.InvariantCulture));
            gm.transform.localEulerAngles = new Vector3(float.Parse(arr[5 + len + len * 6 + i * 3 + 1], CultureInfo.InvariantCulture), float.Parse(arr[5 + len + len * 6+ i * 3 + 2], CultureInfo.InvariantCulture), float.Parse(arr[5 + len + len * 6 + i * 3 + 3], CultureInfo.InvariantCulture));
            // Parented to TempObjs so DestoryTempObjs removes it on the next initScene.
            gm.transform.parent = tempObjs;
        }
        // After the three blocks comes one more value at index 6+10n, which is 26 when n is 2.
        showADtimes = float.Parse(arr[5 + len + len * 9 + 1], CultureInfo.InvariantCulture);
        #endregion

        //协助成功检测
        c=CheckSuccess();
        // The handle is kept so StopCheck can end this run before a restart starts another.
        StartCoroutine(c);
    
    }


    /// <summary>
    /// Every two seconds, the check passes when each registered bowl reports at least one caught
    /// ball. With no bowls registered, the first check already passes, and none can pass before two
    /// seconds.
    /// </summary>
    System.Collections.IEnumerator CheckSuccess()
    {
        while (!IsPass)//停止条件
        {
            yield return new WaitForSeconds(2);
            bool pass = true;
            for (int i = 0; i < bowlSuccess.Count; i++)
            {
                if (bowlSuccess[i].successBalls <= 0)
                {
                    pass = false;
                    break;
                }
            }
            if (pass)
            {
                //更新状态
                IsPass = true;
                DoPass();
            }
        }
    }
    System.Collections.IEnumerator c;
    /// <summary>
    /// Replay calls this before initScene, which starts a fresh check and overwrites the handle.
    /// </summary>
    public void StopCheck()
    {
        StopCoroutine(c);
    }
    /// <summary>
    /// Ends the round: drops any held ball, returns the rope ends to the shooter, disarms the
    /// sling, shows and pulses the next button and saves progress.
    /// </summary>
    void DoPass()
    {
        Destroy(currentBall);
        LineL.SetPosition(0, shootor.position);
        LineR.SetPosition(0, shootor.position);

        Vector3 ropePosL = shootor.position + new Vector3(-1 * Config.Rope_detla, Config.Rope_detla, 0);
        Vector3 ropePosR = shootor.position + new Vector3(1 * Config.Rope_detla, -1 * Config.Rope_detla, 0);
        ropeCldctrl.Touched = false;//触发关闭
        nextImg.localScale = Vector3.one * 1;

        DoSavePlayerPrefs();
        GameTip.text = "Success!";
        MonoSingleton<AudioManager>.Instance.PlayEffect(gameObject,"success");
        StartCoroutine(DoNextFlash());

    }
    /// <summary>
    /// Grows the next image by 0.02 every 0.1 s and snaps it back to 1 once past 1.3, about 1.6 s
    /// per pulse, until initScene clears IsPass.
    /// </summary>
    System.Collections.IEnumerator DoNextFlash()
    {
        while (IsPass)
        {
            yield return new WaitForSeconds(0.1f);
            nextImg.localScale += Vector3.one * 0.02f;
            if (nextImg.localScale.x > 1.3f)
            {
                nextImg.localScale = Vector3.one * 1;
            }
        }
    }

    //热更资源要保存最大关卡 = 当前关卡
    void DoSavePlayerPrefs()
    {
        // Unlocked progress only rises: replaying an earlier level never lowers the stored highest
        // passed level.
        int currentLevel = PlayerPrefs.GetInt(Config.CurrentLevel, 1);
        //保存获胜
        if (PlayerPrefs.GetInt(Config.UserPassLevel, 0) < currentLevel)
        {
            PlayerPrefs.SetInt(Config.UserPassLevel, currentLevel);
        }
        // Best stars per level live under a key built from the level number, such as Level3Stars,
        // and are written only if higher.
        if (PlayerPrefs.GetInt("Level" + currentLevel + "Stars", 0) < currentStars)
        {
            PlayerPrefs.SetInt("Level" + currentLevel + "Stars", currentStars);
        }
    }
	// Update is called once per frame
	void Update () {
        // Nothing is playable after passing until initScene resets the flag.
        if (IsPass == true) return;
        

        // With no balls left, input is ignored unless a pull is already in progress.
        if (ballNum <= 0 && !ropeCldctrl.Touched) { return; }

		if (Input.GetMouseButton(0) && ropeCldctrl.Touched)
		{
			// The first held frame after grabbing spawns the shot ball and spends one from the
			// count.
			if (currentBall == null)//mouse clicked
			{
				currentBall = Instantiate(ball);
				currentBall.transform.parent=tempObjs;
                currentBall.transform.name = "Ball";
                // Decrementing through the setter updates icons and stars at once, so the stars
                // reflect the balls left after this shot.
                BallNum--;
                MonoSingleton<AudioManager>.Instance.PlayEffect(gameObject,"pull");

            }
			// Converted to world space, then z is flattened to 0 so the distances below are
			// planar.
			MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			MousePos.z = 0;

			float distance = Vector2.Distance(MousePos, shootor.position);
			// Pulls beyond MaxMouseDragRate × ropeRadius are clamped onto that circle along the
			// pointer direction.
			if (distance > Config.MaxMouseDragRate * ropeRadius)
			{
				currentBall.transform.position = shootor.position  + Vector3.Normalize(MousePos - shootor.position) * Config.MaxMouseDragRate * ropeRadius;
				LineL.SetPosition(0, currentBall.transform.position);
				LineR.SetPosition(0, currentBall.transform.position);
			}
			else
			{
				currentBall.transform.position = MousePos ;
				LineL.SetPosition(0, MousePos);
				LineR.SetPosition(0, MousePos);
			}
			// Recorded every held frame so the release uses the last clamped position.
			LastPos = currentBall.transform.position;


		}
		// On release, the ball gets its physics values, has its velocity zeroed and is snapped to
		// its last held spot before the launch.
		if (Input.GetMouseButtonUp(0) && ropeCldctrl.Touched)
		{
			//force发挥区
			Rigidbody2D rb2d = currentBall.transform.GetComponent<Rigidbody2D>();
            rb2d.gravityScale = Config.Scene_Gravity_Scale;
            rb2d.mass = Config.Ball_Mass;
            rb2d.velocity = Vector2.zero;
            // The launch direction runs from the ball back through the shooter, opposite the pull.
            Vector2 normalV = (shootor.position - LastPos ).normalized;
            //赋值
            currentBall.transform.position = LastPos;
			// Force per axis is direction × (bar width + 1)/200 × 3 × StrengthRate, using the bar
			// width set on the previous frame. A full pull, width 200, gives about 3.015 ×
			// StrengthRate.
			rb2d.AddForce(new Vector2(normalV.x * (strengthBar.localScale.x + 1) / 200 * 3 * Config.StrengthRate, normalV.y * (strengthBar.localScale.x + 1) / 200 * 3 * Config.StrengthRate));
            MonoSingleton<AudioManager>.Instance.PlayEffect(gameObject,"sendBall");
			LineL.SetPosition(0, shootor.position);
			LineR.SetPosition(0, shootor.position);

			// Clearing the held ball and Touched means the next shot needs a new press on the
			// sling.
			currentBall = null;
			ropeCldctrl.Touched = false;
		}

        if (currentBall != null)
        {
            strengState.transform.localScale = Vector3.one;
            // Bar width maps pull distance to 0–200 of the maximum pull, so a pull of half the
            // allowed radius gives 100.
            strengthBar.localScale = new Vector3(Vector2.Distance(currentBall.transform.position, shootor.position) * 200 / (Config.MaxMouseDragRate * ropeRadius), 1, 1);
            // Red rises and green falls as the bar grows.
            strengthBar.GetComponent<SpriteRenderer>().color = new Color(strengthBar.localScale.x / 200, (255 - strengthBar.localScale.x) / 200, 0, 255);
        }
        else
        {
            // Both strength displays are hidden while no ball is held.
            strengthBar.localScale = Vector3.zero;
            strengState.transform.localScale = Vector3.zero;

        }
    }

    public int BallNum
    {
        get { return ballNum; }
        // Each assignment redraws the icons and recomputes the stars, so the count and its display
        // stay in step.
        set { ballNum = value; InitHearts(ballNum); InitStars(ballNum); }
    }

    /// <summary>
    /// Reset to 0 by initScene.
    /// </summary>
    private int adsWatchCount = 0;
    public int AdsWatchCount
    {
        get { return adsWatchCount; }
        set { adsWatchCount = value; }
    }
    TextMesh gameTip;
    public TextMesh GameTip
    {
        get { return gameTip; }
        set { gameTip = value; }
    }

    Transform stars;
    /// <summary>
    /// Rebuilds the row of remaining-ball icons under the bottom bar's firstPoint.
    /// </summary>
    void InitHearts(int hearts)
    {
        Transform parent=GameObject.Find("StatusBar/bg_bottom/firstPoint").transform;
        // Destroy takes effect at frame end, so childCount stays fixed through the loop and every
        // old icon is removed.
        for (int i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
        for(int i=0;i<hearts;i++)
        {
            GameObject tempBall = Instantiate(ball);
            // Copies keep only their visuals: the Ball script, collider and rigidbody are removed.
            Destroy(tempBall.GetComponent<Ball>());
            Destroy(tempBall.GetComponent<CircleCollider2D>());
            Destroy(tempBall.GetComponent<Rigidbody2D>());
            // Each icon steps right by Config.Ball_Radius and sits one unit back on z.
            tempBall.transform.position = parent.position+Vector3.right * (i * Config.Ball_Radius)+Vector3.back;
            tempBall.transform.parent = parent;
        }
    }
    /// <summary>
    /// Stars equal the balls left, capped at 3 and floored at 0: 5 balls give 3 stars and 1 ball
    /// gives 1.
    /// </summary>
    void InitStars(int ballNum)
    {
        if (ballNum > 2)
        {
            currentStars=3;
        }else if(ballNum>1)
        {
            currentStars=2;
        }else if(ballNum>0)
        {
            currentStars=1;
        }else{
            currentStars =0;
        }

        // Shows star_f1 to star_f3 up to the star count and hides the rest by scaling them to
        // zero.
        for (int i = 0; i < 3; i++)
        {
            if (currentStars > i)
            {
                stars.Find("star_f"+(i+1)).localScale = Vector3.one;
            }
            else
            {
                stars.Find("star_f" + (i + 1)).localScale = Vector3.zero;
            }
        }
    }
    #region level props init

    /// <summary>
    /// FengChe entries use one value each from index 1, so the second windmill reads index 2.
    /// </summary>
    void InitFengChe(GameObject o,int num,int levelNum)
    {
        FengChe fengche = o.AddComponent<FengChe>();
        string levelStr = LevelConfig.GetFengCheParams(levelNum);
        string[] arr = levelStr.Split(';');
        fengche.SetRate(float.Parse(arr[num], CultureInfo.InvariantCulture));
    }
    void InitDanBai(GameObject o, int num, int levelNum)
    {
        DanBai danbai = o.AddComponent<DanBai>();
        string levelStr = LevelConfig.GetDanBaiParams(levelNum);
        string[] arr = levelStr.Split(';');
        // Four values per DanBai from index 1: the second DanBai reads indices 5 to 8.
        danbai.SetRateAndMax(float.Parse(arr[(num - 1) * 4 + 1], CultureInfo.InvariantCulture), float.Parse(arr[(num - 1) * 4 + 2], CultureInfo.InvariantCulture), float.Parse(arr[(num - 1) * 4 + 3], CultureInfo.InvariantCulture), float.Parse(arr[(num - 1) * 4 + 4], CultureInfo.InvariantCulture));
    }
    void InitJing(GameObject o, int num, int levelNum)
    {
        Jing jing = o.AddComponent<Jing>();
        string levelStr = LevelConfig.GetJingParams(levelNum);
        string[] arr = levelStr.Split(';');
        // One rate per Jing, indexed from 1 like the windmills.
        jing.SetRate(float.Parse(arr[num], CultureInfo.InvariantCulture));
    }

    void InitNumBox(GameObject o, int num, int levelNum)
    {
        NumBox numbox = o.AddComponent<NumBox>();
        string levelStr = LevelConfig.GetNumBoxParams(levelNum);
        string[] arr = levelStr.Split(';');
        // One hit count per NumBox, indexed from 1.
        numbox.SetParam(int.Parse(arr[num]));
    }
    void InitTrickMove(GameObject o, int num, int levelNum)
    {
        // Unlike the others, TrickMove must already be on the prefab; it is fetched, not added.
        TrickMove move = o.GetComponent<TrickMove>();
        string levelStr = LevelConfig.GetTrickMoveParams(levelNum);
        string[] arr = levelStr.Split(';');

        // Eight values per entry from index 1: start xyz, end xyz, speed, then a time value.
        Vector3 sp = new Vector3(float.Parse(arr[(num-1) * 8 + 1], CultureInfo.InvariantCulture), float.Parse(arr[(num-1) * 8 + 2], CultureInfo.InvariantCulture), float.Parse(arr[(num-1) * 8 + 3], CultureInfo.InvariantCulture));
        Vector3 ep = new Vector3(float.Parse(arr[(num-1) * 8 + 4], CultureInfo.InvariantCulture), float.Parse(arr[(num-1) * 8 + 5], CultureInfo.InvariantCulture), float.Parse(arr[(num-1) * 8 + 6], CultureInfo.InvariantCulture));
        float spd = float.Parse(arr[(num-1) * 8 + 7], CultureInfo.InvariantCulture);
        float time = float.Parse(arr[(num-1) * 8 + 8], CultureInfo.InvariantCulture);
        move.SetParams(sp, ep, spd, time);
    }

    void InitMoveBowl(GameObject o, int num, int levelNum)
    {
        MoveBowl move =o.AddComponent<MoveBowl>();
        o.transform.Find("Trick").gameObject.AddComponent<TrickDst>();

        string levelStr = LevelConfig.GetMoveBowlParams(levelNum);
        string[] arr = levelStr.Split(';');

        // Seven values per entry from index 1: start xyz, end xyz and speed. The second MoveBowl
        // reads indices 8 to 14.
        Vector3 sp = new Vector3(float.Parse(arr[(num - 1) * 7 + 1], CultureInfo.InvariantCulture), float.Parse(arr[(num - 1) * 7 + 2], CultureInfo.InvariantCulture), float.Parse(arr[(num - 1) * 7 + 3], CultureInfo.InvariantCulture));
        Vector3 ep = new Vector3(float.Parse(arr[(num - 1) * 7 + 4], CultureInfo.InvariantCulture), float.Parse(arr[(num - 1) * 7 + 5], CultureInfo.InvariantCulture), float.Parse(arr[(num - 1) * 7 + 6], CultureInfo.InvariantCulture));
        float spd = float.Parse(arr[(num - 1) * 7 + 7], CultureInfo.InvariantCulture);

        move.SetParams(sp, ep, spd);
    }
    #endregion
    void DestoryTempObjs()
    {
        // Same deferred-destroy reasoning as InitHearts: every child of TempObjs is removed by the
        // end of the frame.
        for (int i = 0; i < tempObjs.childCount; i++)
        {
            Destroy(tempObjs.GetChild(i).gameObject);
        }
    }
	/// <summary>
	/// Returns where two infinite lines in the xy plane cross, each given by two points, with z
	/// always 0. It gives the zero vector when both lines are vertical or their slopes are equal.
	/// </summary>
	public static Vector3 GetIntersection(Vector3 lineFirstStar, Vector3 lineFirstEnd, Vector3 lineSecondStar, Vector3 lineSecondEnd)
	{
		float ka = 0, kb = 0;
		int ki = 0;
		float resultX;
		float resultY;
		// ki records which lines have a slope: 1 for the first, 2 for the second, so 3 means both.
		if (lineFirstStar.x != lineFirstEnd.x)
		{
			ka = (lineFirstEnd.y - lineFirstStar.y) / (lineFirstEnd.x - lineFirstStar.x);
			ki = ki + 1;
		}
		if (lineSecondStar.x != lineSecondEnd.x)
		{
			kb = (lineSecondEnd.y - lineSecondStar.y) / (lineSecondEnd.x - lineSecondStar.x);
			ki = ki + 2;
		}
		switch (ki)
		{
			case 0:
				{
					if (lineFirstStar.x == lineSecondStar.x)
					{
						return new Vector3(0f, 0f,0f);
					}
					return new Vector3(0f, 0f, 0f);
				}
			// The second line is vertical, so x is its x and y comes from the first line's slope.
			case 1:
				resultX = lineSecondStar.x;
				resultY = (lineFirstStar.x - resultX) * (-ka) + lineFirstStar.y;
				return new Vector3(resultX, resultY, 0f);
			// Mirror case, with the first line vertical.
			case 2:
				resultX = lineFirstStar.x;
				resultY = (lineSecondStar.x - resultX) * (-kb) + lineSecondStar.y;
				return new Vector3(resultX, resultY, 0f);
			case 3:
				if (ka == kb)
				{
                    return new Vector3(0f, 0f,0f);
				}
				// Solves ka(x - x1) + y1 = kb(x - x2) + y2. Lines through (0,0)-(1,1) and
				// (0,2)-(1,1) give ka 1 and kb -1, so x = 2/2 = 1 and y = 1.
				resultX = (ka * lineFirstStar.x - kb * lineSecondStar.x - lineFirstStar.y + lineSecondStar.y) / (ka - kb);
				resultY = ka * resultX - ka * lineFirstStar.x + lineFirstStar.y;
				return new Vector3(resultX,  resultY, 0f);
		}
        return new Vector3(0f, 0f, 0f);
	}
}
