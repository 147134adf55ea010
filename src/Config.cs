/// <summary>
/// Holds game-wide tuning values and PlayerPrefs key names as static fields. LevelMax caps level
/// advancement in GoNext, AdsWatchMax caps rewarded ads in AddBalls, and CurrentLevel is the stored
/// key for the level being played.
/// </summary>
public class Config {
    public static float Rope_detla = 0.25f;
    public static float Ball_Mass = 0.01f;
    public static float Ball_Radius = 0.27f;

    public static float Scene_Gravity_Scale = 0.5f;
    public static int LevelMax = 50;

    public static float ScreenXMin;
    public static float ScreenXMax = 30.78f;

    public static string UserPassLevel = "UserPassLevel";
    public static string CurrentLevel = "CurrentLevel";
    public static string NewPlayerGuide = "NewPlayerGuide";

    public static float MaxMouseDragRate = 3f;
    public static float StrengthRate = 1.5f;
    public static float RopeWidth = 0.5f;

    public static int Level_Hearts = 5;

    public static float AdsWatchMax = 3;

    public static string Ads_ABC = "Ads_ABC";
    public static string Ads_ABC_FLAG = "Ads_ABC_FLAG";
}
