/*
 * Plays each main job of the game through Host commands and checks the visible result. Some tests
 * check the scene tree, some the saved PlayerPrefs keys and some the printed sound, ad, tip and
 * scene lines. Each test starts from the fresh state that GameTest sets up, and several load a
 * level with Level before shooting or clicking.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// One test a job of the game, played through the example's scenes.
public class JobTests : GameTest {
    /// <summary>
    /// With UserPassLevel 2, cards 1 and 2 show one star child per saved star (3 and 1). Card 3 is
    /// the next level: it shows its number but no Stars. Card 4 is still locked and has no
    /// children, and the camera is centred on card 3's x.
    /// </summary>
    [Fact]
    public void LevelMapShowsPassedLevelsWithTheirStarsAndTheNextOne() {
        PlayerPrefs.SetInt(Config.UserPassLevel, 2);
        PlayerPrefs.SetInt("Level1Stars", 3);
        PlayerPrefs.SetInt("Level2Stars", 1);
        PlayerPrefs.SetInt(Config.CurrentLevel, 3);
        Run("load SelectLevel");
        Assert.Equal(3, Find("LevelPoints/1/1/Stars").childCount);
        Assert.Equal(1, Find("LevelPoints/2/2/Stars").childCount);
        Assert.Equal("3", Find("LevelPoints/3/3/LevelNum").GetComponent<TextMesh>().text);
        Assert.Null(Find("LevelPoints/3/3/Stars"));
        Assert.Equal(0, Find("LevelPoints/4").childCount);
        Assert.Equal(Find("LevelPoints/3").position.x, Find("Main Camera").position.x);
    }

    [Fact]
    public void DraggingTheMapScrollsTheCameraWithinItsBounds() {
        // A 300 pixel drag to the left puts the camera at x 3, and an oversized drag stops at
        // Config.ScreenXMax rather than running past it.
        Run("press Main Camera/map 0 0", "drag -300 0");
        Assert.Equal(3f, Find("Main Camera").position.x, 3);
        Run("drag -5000 0");
        Assert.Equal(Config.ScreenXMax, Find("Main Camera").position.x);
    }

    [Fact]
    public void AnUnlockedCardOpensItsLevel() {
        // A fresh player has card 1 unlocked, so the click plays a sound, saves CurrentLevel 1 and
        // loads the game scene for that level.
        string output = Run("click LevelPoints/1/1");
        Assert.Contains("sound: clickCard", output);
        Assert.Contains("scene: SceneGame", output);
        Assert.Equal(1, PlayerPrefs.GetInt(Config.CurrentLevel));
        Assert.Equal("1", Find("StatusBar/bg_top/char_level/level_num").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void StartingALevelLaysOutItsRecord() {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A device whose numbers take a decimal comma reads the record the same.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Level(18);
        // The culture is restored right after the load, so that only the level's parsing runs
        // under de-DE.
        CultureInfo.CurrentCulture = culture;
        Assert.Equal("18", Find("StatusBar/bg_top/char_level/level_num").GetComponent<TextMesh>().text);
        // Level 18's record gives four children under firstPoint, the Shootor at (0, -4), the Bowl
        // at (1.5, 3.5), and a Trick scaled (2, 0.3, 1) and turned 15 degrees.
        Assert.Equal(4, Find("StatusBar/bg_bottom/firstPoint").childCount);
        Assert.Equal(Vector3.one, Find("StatusBar/bg_top/Stars/star_f3").localScale);
        Assert.Equal(new Vector3(0, -4, 0), Find("Shootor").position);
        Assert.Equal(new Vector3(1.5f, 3.5f, 0), Find("TempObjs/Bowl").position);
        Transform trick = Find("TempObjs/Trick");
        Assert.Equal(new Vector3(2, 0.3f, 1), trick.localScale);
        Assert.Equal(15f, trick.localEulerAngles.z);
        Run("wait 1");
        // After one second FengChe reads 120 degrees. FingerGuide stays on screen until the first
        // press on the Shootor.
        Assert.Equal(120f, Find("TempObjs/FengChe").localEulerAngles.z, 3);
        Assert.NotNull(Find("FingerGuide"));
        Run("press Shootor 0 -400");
        Assert.Null(Find("FingerGuide"));
    }

    [Fact]
    public void PullingAndReleasingTheRopeFiresABall() {
        Level(1);
        string output = Run("press Shootor 0 -400", "drag 0 -550");
        Assert.Contains("sound: pull", output);
        // Pulling spends a ball, so the count drops from the starting 5 to 4 before release.
        Assert.Equal(4, Runtime.BallNum);
        Transform ball = Find("TempObjs/Ball");
        Assert.Equal(-4 - Config.MaxMouseDragRate * 0.35355f, ball.position.y, 3);
        Assert.Equal(200f, Find("StrengthBar").localScale.x, 3);
        Assert.Contains("sound: sendBall", Run("release"));
        Vector2 velocity = ball.GetComponent<Rigidbody2D>().velocity;
        // Press and drag both sit at x 0, so the pull is straight down and the ball leaves with no
        // sideways speed. Its vertical speed is built from Config.StrengthRate and
        // Config.Ball_Mass, and the strength bar drops back to 0 once the ball is fired.
        Assert.Equal(0f, velocity.x, 3);
        Assert.Equal(201f / 200 * 3 * Config.StrengthRate / Config.Ball_Mass * 0.02f, velocity.y, 2);
        Assert.Equal(0f, Find("StrengthBar").localScale.x);
    }

    [Fact]
    public void ABallTwoSecondsInEveryBowlPassesTheLevel() {
        Level(1);
        Shoot();
        // The ball enters the bowl's success trigger and four seconds pass, which covers the
        // two-second hold. Only one ball was used, so the level saves as passed with 3 stars.
        string output = Run("enter TempObjs/Bowl/success TempObjs/Ball", "wait 4");
        Assert.Contains("sound: inbowl", output);
        Assert.Contains("gameTip: \"Success!\"", output);
        Assert.Contains("sound: success", output);
        Assert.Equal(Vector3.one, Find("TempObjs/Bowl/bowl_shadow").localScale);
        Assert.Equal(1, PlayerPrefs.GetInt(Config.UserPassLevel));
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        float scale = Find("next/nextImg").localScale.x;
        Run("wait 0.2");
        // The next button's image scale changes within 0.2 s, so it animates after the win.
        Assert.NotEqual(scale, Find("next/nextImg").localScale.x);
    }

    [Fact]
    public void ReplayStartsTheLevelAgain() {
        Level(1);
        Shoot();
        Run("click replay");
        // Replay restores the 5 balls and clears the fired ball, leaving one object under
        // TempObjs. It also counts the replay under Config.Ads_ABC.
        Assert.Equal(5, Runtime.BallNum);
        Assert.Equal(1, Find("TempObjs").childCount);
        Assert.Equal(1, PlayerPrefs.GetInt(Config.Ads_ABC));
    }

    [Fact]
    public void NextOpensTheFollowingLevel() {
        Level(1);
        Assert.Contains("level_num: \"2\"", Run("click next"));
        Assert.Equal(2, PlayerPrefs.GetInt(Config.CurrentLevel));
        // Level 2's objects are laid out, and a Trick sits second under TempObjs.
        Assert.Equal("Trick", Find("TempObjs").GetChild(1).name);
    }

    [Fact]
    public void HomeGoesBackToTheLevelMap() {
        Level(1);
        Assert.Contains("scene: SelectLevel", Run("click home"));
    }

    [Fact]
    public void AFinishedRewardedAdGivesTwoBalls() {
        Level(1);
        string output = Run("click addBalls");
        Assert.Contains("ad: rewardedVideo", output);
        Assert.Contains("gameTip: \"+2 Balls\"", output);
        // A finished rewarded video adds 2 balls to the 5 held, giving 7.
        Assert.Equal(7, Runtime.BallNum);
    }

    [Fact]
    public void TheAdFlagShowsAVideoTwoSecondsIntoTheNextScene() {
        PlayerPrefs.SetInt(Config.Ads_ABC_FLAG, 1);
        // With the flag set, no ad has shown 1.5 s after the scene loads, but one shows by 2.5 s,
        // and the flag is then cleared so it fires only once.
        Assert.DoesNotContain("ad:", Run("load SelectLevel", "wait 1.5"));
        Assert.Contains("ad: video", Run("wait 1"));
        Assert.Equal(0, PlayerPrefs.GetInt(Config.Ads_ABC_FLAG));
    }

    [Fact]
    public void MovingObstaclesMove() {
        Level(10);
        Run("wait 1");
        // Level 10's Jing reads 90 degrees one second in.
        Assert.Equal(90f, Find("TempObjs/Jing").localEulerAngles.z, 2);
        Level(14);
        Transform bowl = Find("TempObjs/MoveBowl");
        // A start left of the end: the bowl turns back at the end.
        bowl.GetComponent<MoveBowl>().SetParams(new Vector3(-1, 3.5f, 0), new Vector3(1, 3.5f, 0), 5);
        Run("wait 5");
        // After 5 s the bowl stays close to the span from -1 to 1 that was passed in, without
        // overshooting the end.
        Assert.InRange(bowl.position.x, -1.1f, 1.1f);
    }

    [Fact]
    public void ANumBoxCountsHitsDownAndVanishes() {
        Level(11);
        Shoot();
        // The box reads 2 after one hit and is gone after the third.
        Assert.Contains("NumBox/text: \"2\"", Run("hit TempObjs/Ball TempObjs/NumBox"));
        Run("hit TempObjs/Ball TempObjs/NumBox", "hit TempObjs/Ball TempObjs/NumBox");
        Assert.Null(Find("TempObjs/NumBox"));
    }

    [Fact]
    public void MusicLoopsAndEffectsPlay() {
        Assert.Contains("sound: music_bg (loop)", Run("load SelectLevel"));
        GameObject sound = GameObject.Find("SoundCtrl");
        // The looping music reports as playing on the SoundCtrl object until StopMusic is called
        // on it.
        Assert.True(MonoSingleton<AudioManager>.Instance.IsMusicPlaying(sound));
        MonoSingleton<AudioManager>.Instance.StopMusic(sound);
        Assert.False(MonoSingleton<AudioManager>.Instance.IsMusicPlaying(sound));
    }

    [Fact]
    public void TheSettingsStoreKeepsValuesUnderKeys() {
        StatManager stats = StatManager.Instance;
        stats.SetValueInt("i", 3);
        stats.SetValueFloat("f", 1.5f);
        stats.SetValueString("s", "x");
        Assert.Equal(3, stats.GetValueInt("i", 0));
        Assert.Equal(1.5f, stats.GetValueFloat("f", 0));
        Assert.Equal("x", stats.GetValueString("s", ""));
        // A key that was never stored gives back the default passed in, here 7.
        Assert.Equal(7, stats.GetValueInt("none", 7));
    }

    [Fact]
    public void BackTwiceQuits() {
        // One back press shows the quit tip. Half a second later the game has not quit, and a
        // second press inside the window quits.
        Assert.Contains("GameQuit: \"Click Back Again To Exit Game!\"", Run("key escape 0.3"));
        Assert.DoesNotContain("quit", Run("wait 0.5"));
        Assert.EndsWith("quit\n", Run("key escape"));
    }

    [Fact]
    public void TheScreenIsSetTo720By1280FullScreen() {
        Assert.Equal(720, Screen.width);
        Assert.Equal(1280, Screen.height);
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void TheEditorWritesTheRecordOfItsLevel() {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A device whose numbers take a decimal comma writes the record the same.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        string output = Run("load LevelEditor", "click TestCreateLevel");
        CultureInfo.CurrentCulture = culture;
        string record = Find("TestCreateLevel").GetComponent<TextMesh>().text;
        Assert.Contains(record, output);
        string level = LevelConfig.GetLelelData(17);
        // GetLelelData takes a zero-based index, so 17 is level 18, the level the editor scene
        // writes. The record is compared from ";0;-4;" onward, with the quote and comma that close
        // the text trimmed off.
        Assert.Equal(level.Substring(level.IndexOf(";0;-4;")), record.Substring(record.IndexOf(";0;-4;")).TrimEnd('"', ','));
        string trickMove = LevelConfig.GetTrickMoveParams(17);
        // The trick-move parameters, less their first three characters, appear as a line of their
        // own in the output.
        Assert.Contains("\n" + trickMove.Substring(3) + "\n", output);
    }

    [Fact]
    public void LinesIntersect() {
        // The diagonals of the square from (0,0) to (2,2) cross at (1,1). The line x = 1 meets y =
        // x + 2 at (1,3). The parallel lines y = 0 and y = 1 give Vector3.zero.
        Assert.Equal(new Vector3(1, 1, 0), RuntimeCtrl.GetIntersection(Vector3.zero, new Vector3(2, 2, 0), new Vector3(0, 2, 0), new Vector3(2, 0, 0)));
        Assert.Equal(new Vector3(1, 3, 0), RuntimeCtrl.GetIntersection(new Vector3(1, 0, 0), new Vector3(1, 5, 0), new Vector3(0, 2, 0), new Vector3(2, 4, 0)));
        Assert.Equal(Vector3.zero, RuntimeCtrl.GetIntersection(Vector3.zero, Vector3.right, new Vector3(0, 1, 0), new Vector3(1, 1, 0)));
    }
}
