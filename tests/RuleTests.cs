/*
 * Checks the rules and edge cases behind the jobs: every level record, camera bounds, locked
 * cards, star counts, the ad limit and the ad flag. It also covers obstacle motion, props, the
 * bomb, the sound switches, the settings store and the back key. Each test starts from GameTest's
 * fresh state and drives the game through Host commands.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest {
    [Fact]
    public void EveryLevelLoadsWithAllItsObjects() {
        HashSet<string> kinds = new HashSet<string>();
        for (int level = 1; level <= Config.LevelMax; level++) {
            // Each record is split on ';'. Field 1 is the ball count and field 5 the number of
            // object names that follow from field 6, in the order the objects must appear under
            // TempObjs.
            string[] record = LevelConfig.GetLelelData(level - 1).Split(';');
            int count = int.Parse(record[5]);
            string output = Level(level);
            Assert.DoesNotContain("Exception", output);
            Assert.Equal(level + "", Find("StatusBar/bg_top/char_level/level_num").GetComponent<TextMesh>().text);
            Assert.InRange(Runtime.BallNum, 1, 5);
            Assert.Equal(int.Parse(record[1]), Runtime.BallNum);
            List<string> names = new List<string>();
            Transform temp = Find("TempObjs");
            for (int i = 0; i < temp.childCount; i++) {
                // Bomb balls and empty Trick_move holders are skipped, since the record does not
                // list them.
                if (temp.GetChild(i).name != "Ball_bomb" && (temp.GetChild(i).name != "Trick_move" || temp.GetChild(i).childCount > 0)) names.Add(temp.GetChild(i).name);
            }
            Assert.Equal(new List<string>(record).GetRange(6, count), names);
            Assert.True(names.Contains("Bowl") || names.Contains("MoveBowl"));
            kinds.UnionWith(names);
        }
        // All levels together use 16 distinct object names.
        Assert.Equal(16, kinds.Count);
    }

    [Fact]
    public void TheCameraGoesToALevelPointOnItsBound() {
        PlayerPrefs.SetInt(Config.UserPassLevel, 49);
        // The current level is 50, and its card lies beyond the camera's range, so the camera
        // stops at ScreenXMax.
        PlayerPrefs.SetInt(Config.CurrentLevel, 50);
        Run("load SelectLevel");
        Assert.Equal(Config.ScreenXMax, Find("Main Camera").position.x);
    }

    [Fact]
    public void ALockedCardStaysShut() {
        GameObject card = Object.Instantiate(Find("InitLevelScene").GetComponent<InitLevelScene>().card);
        card.name = "5";
        // A fresh player has passed no level, so card 5 is locked. The click prints nothing and
        // the scene stays on the level map.
        Assert.Equal(string.Empty, Run("click 5"));
        Assert.Equal("SelectLevel", Engine.scene);
    }

    [Fact]
    public void StarsFollowTheBallsLeftAndNoBallMeansNoShot() {
        Level(1);
        // Level 1 starts with 5 balls. After each shot 4, 3, 2, 1 and 0 remain, showing 3, 3, 2, 1
        // and 0 stars.
        foreach (int stars in new[] { 3, 3, 2, 1, 0 }) {
            Shoot();
            for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars ? 1 : 0, Find("StatusBar/bg_top/Stars/star_f" + i).localScale.x);
        }
        // With no ball left, a press and drag on the Shootor print nothing and the count stays at
        // 0.
        Assert.Equal(string.Empty, Run("press Shootor 0 -400", "drag 0 -550"));
        Assert.Equal(0, Runtime.BallNum);
    }

    [Fact]
    public void OnlyTheBestStarsAreSaved() {
        PlayerPrefs.SetInt("Level1Stars", 3);
        Level(1);
        Shoot();
        Shoot();
        Shoot();
        // After three shots 2 balls remain, worth 2 stars, so the saved 3 stars are kept.
        Assert.Contains("Success!", Run("enter TempObjs/Bowl/success TempObjs/Ball", "wait 4"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
    }

    [Fact]
    public void ABallThatLeavesABowlOrAnEmptyBowlKeepsTheLevelOpen() {
        Level(4);
        Shoot();
        // Level 4 has bowls #1 and #2. A ball held in #1 alone does not pass, and a ball that
        // leaves #2 after one second, before the two-second hold, does not pass either.
        Assert.DoesNotContain("Success!", Run("enter TempObjs/#1/success TempObjs/Ball", "wait 4"));
        Run("enter TempObjs/#2/success TempObjs/Ball", "wait 1", "exit TempObjs/#2/success TempObjs/Ball");
        Assert.DoesNotContain("Success!", Run("wait 4"));
        Assert.Equal(0, PlayerPrefs.GetInt(Config.UserPassLevel));
    }

    [Fact]
    public void RewardedAdsStopAtTheLimitAndGiveNothingWhenSkippedOrPassed() {
        Level(1);
        // A skipped video adds nothing. Three finished ones raise the 5 balls to 11, and the fifth
        // click in this level is refused without showing an ad.
        Run("ad skipped", "click addBalls");
        Assert.Equal(5, Runtime.BallNum);
        Run("click addBalls", "click addBalls", "click addBalls");
        string output = Run("click addBalls");
        Assert.Contains("Limited!!!", output);
        Assert.DoesNotContain("ad:", output);
        Assert.Equal(11, Runtime.BallNum);
        Run("click replay");
        Shoot();
        Run("enter TempObjs/Bowl/success TempObjs/Ball", "wait 4");
        // Once the level is passed, the add-balls button prints nothing.
        Assert.Equal(string.Empty, Run("click addBalls"));
    }

    [Fact]
    public void EveryTenthReplaySetsTheAdFlag() {
        Level(1);
        // Replays are counted, and the tenth sets the flag that
        // TheAdFlagShowsAVideoTwoSecondsIntoTheNextScene reads.
        for (int i = 0; i < 9; i++) Run("click replay");
        Assert.Equal(0, PlayerPrefs.GetInt(Config.Ads_ABC_FLAG));
        Run("click replay");
        Assert.Equal(1, PlayerPrefs.GetInt(Config.Ads_ABC_FLAG));
    }

    [Fact]
    public void NextOnTheLastLevelGoesToTheMap() {
        Level(50);
        Assert.Contains("scene: SelectLevel", Run("click next"));
    }

    [Fact]
    public void ObstaclesTurnSwingAndPatrol() {
        Level(6);
        Transform fengChe = Find("TempObjs/FengChe_R");
        Run("wait 11");
        float angle = fengChe.localEulerAngles.z;
        Run("wait 2");
        // Level 6's FengChe_R reads the same angle at 11 s and at 13 s.
        Assert.Equal(angle, fengChe.localEulerAngles.z, 2);
        Level(7);
        Transform danBai = Find("TempObjs/DanBai");
        float min = 360, max = 0;
        // Over 600 steps of 0.0167 s, about ten seconds, DanBai's angle stays between about 60 and
        // 120 degrees.
        for (int i = 0; i < 600; i++) {
            Run("wait 0.0167");
            min = System.Math.Min(min, danBai.localEulerAngles.z);
            max = System.Math.Max(max, danBai.localEulerAngles.z);
        }
        Assert.InRange(min, 58, 62);
        Assert.InRange(max, 118, 122);
        Level(14);
        Transform bowl = Find("TempObjs/MoveBowl");
        Run("wait 5");
        // Level 14's MoveBowl lies between -2.1 and -1 at 5 s and between 0.5 and 2 at 10 s.
        Assert.InRange(bowl.position.x, -2.1f, -1);
        Run("wait 5");
        Assert.InRange(bowl.position.x, 0.5f, 2);
    }

    [Fact]
    public void MovingTricksSpawnEachPeriodAndGoAfterThirtySeconds() {
        Level(13);
        Transform first = Find("TempObjs").GetChild(1);
        Assert.Equal("Trick_move", first.name);
        Run("wait 1");
        // The first moving trick starts at x -2 and has moved 0.72 after one second.
        Assert.Equal(-2 + 0.72f, first.position.x, 2);
        Run("wait 28.9");
        // The trick is still there at 29.9 s, when TempObjs holds 8 children, and gone at 30.1 s.
        // The == null check is what detects the destroyed object.
        Assert.False(first.gameObject == null);
        Assert.Equal(8, Find("TempObjs").childCount);
        Run("wait 0.2");
        Assert.True(first.gameObject == null);
    }

    [Fact]
    public void PropsActOnTheBall() {
        Level(12);
        Shoot();
        Run("enter TempObjs/DianShan TempObjs/Ball");
        // DianShan sets the ball's horizontal speed to -10.
        Assert.Equal(-10f, Find("TempObjs/Ball").GetComponent<Rigidbody2D>().velocity.x, 2);
        Level(15);
        Shoot();
        Run("enter TempObjs/ToolBig TempObjs/Ball");
        // ToolBig scales the ball to 2.5 and disappears itself, leaving two children. Trick_bomb
        // removes the ball.
        Assert.Equal(new Vector3(2.5f, 2.5f, 2.5f), Find("TempObjs").GetChild(1).localScale);
        Assert.Equal(2, Find("TempObjs").childCount);
        Level(17);
        Shoot();
        Run("enter TempObjs/Trick_bomb TempObjs/Ball");
        Assert.Equal(1, Find("TempObjs").childCount);
        Level(14);
        Shoot();
        Run("hit TempObjs/MoveBowl/Trick TempObjs/Ball");
        // Hitting the Trick on MoveBowl removes the moving bowl and leaves a Bowl with a success
        // trigger.
        Assert.Null(Find("TempObjs/MoveBowl"));
        Assert.NotNull(Find("TempObjs/Bowl/success"));
    }

    [Fact]
    public void ABombBurstsIntoThreeBallsThatCountTwoSecondsLater() {
        Level(16);
        Shoot();
        Run("enter TempObjs/Bomb TempObjs/Ball");
        Assert.Null(Find("TempObjs/Bomb"));
        Assert.Null(Find("TempObjs/Ball"));
        Run("wait 2");
        Transform temp = Find("TempObjs");
        // Two seconds after the bomb goes, TempObjs has 5 children, and those at indexes 1 to 4
        // are named Ball.
        Assert.Equal(5, temp.childCount);
        for (int i = 1; i < 5; i++) Assert.Equal("Ball", temp.GetChild(i).name);
    }

    [Fact]
    public void SavedSwitchesSilenceMusicAndEffectsAndABallKnocksThreeTimes() {
        Level(1);
        Shoot();
        string knocks = Run("hit TempObjs/Ball TempObjs/Bowl", "hit TempObjs/Ball TempObjs/Bowl", "hit TempObjs/Ball TempObjs/Bowl", "hit TempObjs/Ball TempObjs/Bowl");
        // Four hits on the bowl play the knock sound only three times.
        Assert.Equal(3, Regex.Matches(knocks, "cldEffect").Count);
        StatManager.Instance.SetValueBool("_isMusicOn", false);
        StatManager.Instance.SetValueBool("_isEffectOn", false);
        string output = Run("click home", "click LevelPoints/1/1");
        // With both switches saved as off, going home, opening level 1 and shooting print no sound
        // lines at all.
        Assert.DoesNotContain("sound:", output + Shoot());
    }

    [Fact]
    public void TheSettingsStoreKeepsBoolsAndDictionaries() {
        StatManager stats = StatManager.Instance;
        Assert.True(stats.GetValueBool("b", true));
        stats.SetValueBool("b", false);
        Assert.False(stats.GetValueBool("b", true));
        stats.SetValueInt("b", 2);
        // Storing the int 2 under a bool key then reads as false, not as the default true.
        Assert.False(stats.GetValueBool("b", true));
        Assert.Empty(stats.GetValueDict("d"));
        stats.SetValueDict("d", new Dictionary<string, string> { { "a", "1" }, { "b", "2" } });
        // A dictionary is stored as one string of key=value pairs, each ending in ';'.
        Assert.Equal("a=1;b=2;", stats.GetValueString("d", ""));
        Assert.Equal("2", stats.GetValueDict("d")["b"]);
    }

    [Fact]
    public void BackAfterTheWindowAsksAgainAndExitQuits() {
        // After three seconds the first back press has expired, so the next press asks again
        // instead of quitting. The exit button quits straight away.
        Run("key escape", "wait 3");
        string output = Run("key escape");
        Assert.Contains("Click Back Again", output);
        Assert.DoesNotContain("quit", output);
        Assert.EndsWith("quit\n", Run("click exit"));
    }
}
