/*
 * Gives every test a wiped PlayerPrefs store and a freshly started Host, then drives the game
 * through text commands passed to Host.Run. The run helpers join the printed output, so a test can
 * assert on that log and on the scene objects it finds by path.
 */
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test on the level map of a fresh player, as the example does.
public abstract class GameTest {
    protected GameTest() {
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    protected static string Run(params string[] commands) {
        StringBuilder output = new StringBuilder();
        foreach (string c in commands) output.Append(Host.Run(c));
        return output.ToString();
    }

    protected static string Level(int level) {
        PlayerPrefs.SetInt(Config.CurrentLevel, level);
        return Run("load SceneGame");
    }

    protected static string Shoot() {
        return Run("press Shootor 0 -400", "drag 0 -550", "release");
    }

    protected static Transform Find(string path) {
        GameObject g = GameObject.Find(path);
        return g == null ? null : g.transform;
    }

    protected static RuntimeCtrl Runtime {
        get { return Find("RuntimeCtrl").GetComponent<RuntimeCtrl>(); }
    }
}
