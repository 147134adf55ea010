/*
 * The engine's part (Unity cannot run here): lays out in code what Unity's scene and prefab files
 * would hold, with the names, children, components, tags and prefab fields that the scripts look
 * up. SelectLevel and SceneGame are the game's scenes; LevelEditor is the level designer's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes are registered as build actions, which Engine.Load runs after clearing the old scene.
/// </summary>
public static class Scenes {
    public static void Register() {
        Engine.AddScene("SelectLevel", SelectLevel);
        Engine.AddScene("SceneGame", SceneGame);
        Engine.AddScene("LevelEditor", LevelEditor);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are local to the parent. Each component
    /// gets Awake as it is added, in the order given.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, params Type[] components) {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    static GameObject Make(string name, params Type[] components) {
        return Make(name, null, 0, 0, components);
    }

    static GameObject Tagged(GameObject g, string tag) {
        g.tag = tag;
        return g;
    }

    /// <summary>
    /// The tag is what Camera.main searches for.
    /// </summary>
    static GameObject MainCamera() {
        return Tagged(Make("Main Camera", typeof(Camera)), "MainCamera");
    }

    /// <summary>
    /// Every game scene gets these four objects. The camera is returned so SelectLevel can hang its
    /// map under it.
    /// </summary>
    static GameObject Common() {
        GameObject camera = MainCamera();
        Make("SoundCtrl", typeof(AudioSource), typeof(SoundCtrl));
        Make("GameQuit", null, 0, 1, typeof(TextMesh), typeof(GameQuit));
        Make("InitAds", typeof(InitAds));
        return camera;
    }

    static void SelectLevel() {
        Make("map", Common().transform, 0, 0, typeof(FlipScreen));
        Transform points = Make("LevelPoints").transform;
        for (int i = 1; i <= Config.LevelMax; i++) {
            // Points are spread evenly from 0 to ScreenXMax. For example, with LevelMax 5 and
            // ScreenXMax 2, point 3 sits at (2 / 4) × 2 = 1. This needs LevelMax above 1, or the
            // division is zero by zero.
            Make(i + "", points, (i - 1f) / (Config.LevelMax - 1) * Config.ScreenXMax, 0);
        }
        // The card, with its number and stars, is built in the scene, then turned into a prefab
        // below, which takes it and its children out.
        GameObject card = Make("card", typeof(ClickLevelCard));
        Make("LevelNum", card.transform, 0, -0.5f, typeof(TextMesh));
        Transform stars = Make("Stars", card.transform, 0, 0.5f).transform;
        for (int i = 1; i <= 3; i++) {
            // Gives the stars local x values of -0.3, 0 and 0.3.
            Make("star_f" + i, stars, i * 0.3f - 0.6f, 0);
        }
        Make("InitLevelScene", typeof(InitLevelScene)).GetComponent<InitLevelScene>().card = Engine.Prefab(card);
        Make("SettingCtrl", typeof(SettingCtrl));
        Make("exit", null, 3, 6, typeof(GameExit));
    }

    static void SceneGame() {
        Common();
        // A fresh set of prefabs is built on each load of the scene, and their references are
        // handed to RuntimeCtrl one by one.
        Dictionary<string, GameObject> p = Prefabs();
        RuntimeCtrl rt = Make("RuntimeCtrl", typeof(AudioSource), typeof(RuntimeCtrl)).GetComponent<RuntimeCtrl>();
        rt.ball = p["Ball"];
        rt.bowlPref = p["Bowl"];
        rt.trickPref = p["Trick"];
        rt.trick_FPref = p["Trick_F"];
        rt.fengChePref = p["FengChe"];
        rt.fengCheRPref = p["FengChe_R"];
        rt.trickBombPref = p["Trick_bomb"];
        rt.danBaiPref = p["DanBai"];
        rt.trickDYPref = p["Trick_dy"];
        rt.trickDYLPref = p["Trick_dy_light"];
        rt.jingPref = p["Jing"];
        rt.dianshanPref = p["DianShan"];
        rt.TrickMovePref = p["Trick_move"];
        rt.MoveBowlPref = p["MoveBowl"];
        rt.ToolBigPref = p["ToolBig"];
        rt.BombPref = p["Bomb"];
        rt.numBoxPref = p["NumBox"];
        Transform bar = Make("StatusBar", null, 0, 5.5f).transform;
        Transform top = Make("bg_top", bar, 0, 0).transform;
        Transform stars = Make("Stars", top, 2, 0).transform;
        for (int i = 1; i <= 3; i++) {
            // Stars sit at local x 0.5, 1 and 1.5 under "Stars", which itself is at x 2 on the top
            // bar.
            Make("star_f" + i, stars, i * 0.5f, 0);
        }
        Make("level_num", Make("char_level", top, -2, 0).transform, 0.5f, 0, typeof(TextMesh));
        Make("firstPoint", Make("bg_bottom", bar, 0, -0.8f).transform, -3, 0);
        Transform shootor = Make("Shootor", null, 0, -4, typeof(BoxCollider2D), typeof(RopeCld)).transform;
        Make("RopeL", shootor, 0, 0, typeof(LineRenderer));
        Make("RopeR", shootor, 0, 0, typeof(LineRenderer));
        Make("L_UI", shootor, 0, 0);
        Make("R_UI", shootor, 0, 0);
        Make("TempObjs");
        Make("StrengState", null, 0, -5.5f);
        Make("StrengthBar", null, 0, -5.5f, typeof(SpriteRenderer));
        Make("gameTip", typeof(TextMesh), typeof(MeshRenderer));
        Make("replay", null, -2.5f, -6, typeof(Replay));
        Make("nextImg", Make("next", null, 2.5f, -6, typeof(GoNext)).transform, 0, 0);
        Make("home", null, 0, -6, typeof(GoHome));
        Make("addBalls", null, 2.5f, 4.5f, typeof(AddBalls));
        Make("FingerGuide", null, 0, -4);
    }

    // Prefabs, kept out of the scene until instantiated.
    static Dictionary<string, GameObject> Prefabs() {
        Dictionary<string, GameObject> p = new Dictionary<string, GameObject>();
        // The ball is the only prefab tagged BALL.
        p["Ball"] = Tagged(Make("Ball", typeof(Ball), typeof(Rigidbody2D), typeof(CircleCollider2D)), "BALL");
        p["Bowl"] = Bowl(null);
        // Keys are case-sensitive, so "trick" is a separate prefab from "Trick"; it is the piece
        // that Trick_move's TrickMove instantiates.
        foreach (string name in new[] { "Trick", "Trick_F", "FengChe", "FengChe_R", "DanBai", "Trick_dy", "Trick_dy_light", "Jing", "NumBox", "DianShan", "Trick_move", "MoveBowl", "ToolBig", "Bomb", "Trick_bomb", "trick" }) {
            p[name] = Tagged(Make(name, typeof(BoxCollider2D)), "GameItems");
        }
        // Children are added before the Prefab calls below. Make puts every new object into the
        // scene, and Prefab removes children only if they already exist.
        Make("text", p["NumBox"].transform, 0, 0, typeof(TextMesh));
        Make("xuanzhuan", p["DianShan"].transform, 0, 0);
        // TrickMove is added after the loop, so it wakes on the prefab itself.
        p["Trick_move"].AddComponent<TrickMove>().trickPref = p["trick"];
        Make("one", p["Trick_move"].transform, -2, 0);
        Make("two", p["Trick_move"].transform, 2, 0);
        // MoveBowl holds a full bowl and a "Trick" bar below it.
        Bowl(p["MoveBowl"].transform);
        Tagged(Make("Trick", p["MoveBowl"].transform, 0, -0.6f, typeof(BoxCollider2D)), "GameItems");
        // Removes each prefab and its children from the scene, so they get no Start or Update and
        // are found only through Instantiate.
        foreach (GameObject g in p.Values) Engine.Prefab(g);
        return p;
    }

    static GameObject Bowl(Transform parent) {
        GameObject bowl = Tagged(Make("Bowl", parent, 0, 0), "Bowl");
        Make("success", bowl.transform, 0, 0, typeof(BoxCollider2D), typeof(BowlSuccess));
        // The shadow's scale is set to zero, so its local scale is not the default of one.
        Make("bowl_shadow", bowl.transform, 0, 0).transform.localScale = Vector3.zero;
        return bowl;
    }

    // The designer's layout of level 18, as it was when its record was written.
    static void LevelEditor() {
        MainCamera();
        Make("Shootor", null, 0, -4);
        // The placed pieces below become children of this object, and Place fixes their names.
        Transform editor = Make("TestCreateLevel", typeof(TextMesh), typeof(TestCreateLevel)).transform;
        Dictionary<string, GameObject> p = Prefabs();
        Place(editor, p["Bowl"], 1.5f, 3.5f, 1, 1, 0);
        Place(editor, p["Trick"], -1, 1.5f, 2, 0.3f, 15);
        Place(editor, p["FengChe"], 1, 0, 1, 1, 0);
        Place(editor, p["Trick_move"], 0, 2, 1, 1, 0);
    }

    static void Place(Transform editor, GameObject prefab, float x, float y, float scaleX, float scaleY, float angle) {
        // Instantiate names a root copy "Name(Clone)", so the name is reset to the prefab's name.
        Transform t = UnityEngine.Object.Instantiate(prefab).transform;
        t.name = prefab.name;
        // The parent is set before the position, so x and y are world coordinates. Scale and angle
        // are local, and the angle is in degrees about z.
        t.parent = editor;
        t.position = new Vector3(x, y, 0);
        t.localScale = new Vector3(scaleX, scaleY, 1);
        t.localEulerAngles = new Vector3(0, 0, angle);
    }
}
