/*
 * Holds game-wide state in static fields that outlive scene loads, plus helpers that persist gold
 * and the best value through PlayerPrefs. AddGold, MinusGold and SetMaxScore each write their
 * result to PlayerPrefs and save at once. Three lookup tables turn the current Level into
 * per-level counts, clamped at index 60. GetData builds a comma-separated key:value string from
 * the tracked counters, then zeroes most of them and clears E, so each call reports only what
 * built up since the previous call.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

    public static Texture2D ADTexture;
    public static int round = 5, round2 = 2, smc = 2, hsmc = 1, hc = 3, cc = 2;
    public static int IsUseCZ = 0, IsUseClip = 0, AnimalIndex = 0;
    public static int DayBegin = 0;
    public static bool DayBeginBuy = false;
    public static string DayString = "1/1/1979";
    public static int LoginDay = 1;
    public static int RemoveAD = 0;
    public static string ADUrl = string.Empty;
    /// <summary>
    /// GameButtonEvent checks this before downloading and again before showing, so the ad image
    /// appears at most once while the process runs.
    /// </summary>
    public static bool IsShowADFormBegin = false;

    public static int ClipCount = 0, ClipPrice = 2;
    public static int FastCount = 0, FastPrice = 2;
    public static int LightningCount = 0, LightningPrice = 3;
    public static int ClearHinderCount = 0, ClearHinderPrice = 2;
    public static int HinderCount = 0, HinderPrice = 1;
    public static bool IsBgSoundPlay = true;

    public static int gold = 0, maxScore = 0;
    public static int score = 0;
    public static string url = "https://play.google.com/store/apps/details?id=prisalin.developer.games.tanchishefinal";
    public static bool IsAD = false;
    public static bool IsIntenet = true;
    public static int ShowCircleColor = 3;

    public static int Level = 0;

    public static string OldData = string.Empty;

    public static string APPID = "c3";
    public static string UID = string.Empty;
    public static int DJCZ = 0, DJST = 0, DJCB = 0, DJSD = 0, DJJZ = 0,
                      FF1 = 0, FF2 = 0, FF3 = 0, FF4 = 0, FF5 = 0,
                      T = 0, M = 0, O = 0;
    public static string L = Application.systemLanguage.ToString(),
                         E = string.Empty,
                         P = "安卓",
                         B = string.Empty,
                         Q = "2";

    /// <summary>
    /// The UI scripts use 1 while playing, 2 while paused or while a popup or hint is open, and 3
    /// once a win or game-over screen is up.
    /// </summary>
    public static int State = 1;

    /// <summary>
    /// Each table has 61 entries, indexed 0 to 60 by Level, and the getters clamp any Level of 60
    /// or more to the last entry. For example, Level 75 reads index 60, giving 12 from this table,
    /// 10 from HinderCountArray and 12 from SmallChickenCountArray.
    /// </summary>
    private static int[] HelpSmallChickenCountArray = new int[]{0, 1, 1, 2, 2, 3, 3, 3, 4, 4, 5, 4, 4, 5, 5, 5, 6, 6, 5, 5, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 7, 7, 7, 7, 8, 8, 8, 8, 9, 8, 9, 9, 9, 9, 9, 9, 10, 10, 10, 10, 10, 10, 11, 11, 11, 11, 11, 12, 12, 12};
    private static int[] HinderCountArray = new int[]{0, 3, 4, 5, 6, 6, 7, 8, 6, 7, 8, 7, 8, 9, 8, 9, 9, 8, 7, 6, 9, 8, 7, 7, 8, 9, 10, 9, 8, 7, 6, 10, 9, 8, 7, 11, 10, 9, 8, 7, 12, 11, 10, 9, 8, 7, 12, 11, 10, 9, 8, 12, 11, 10, 9, 12, 11, 10, 12, 11, 10};
    private static int[] SmallChickenCountArray = new int[]{0, 2, 3, 4, 5, 5, 6, 6, 7, 7, 7, 8, 8, 8, 8, 8, 9, 9, 9, 9, 9, 9, 9, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 11, 11, 11, 11, 11, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12, 12};

    public static int AddGold(  int g  ) {
        gold += g;
        PlayerPrefs.SetInt( "Gold" , gold );
        PlayerPrefs.Save();

        return gold;
    }

    /// <summary>
    /// Returns true when the balance is too small, and gold is then left as it was, though it is
    /// still written back. For example, gold 5 and g 7 returns true and gold stays 5.
    /// </summary>
    public static bool MinusGold(  int g  ) {
        bool notEnough = true;
        if ( gold >= g ) {
            gold -= g;
            notEnough = false;
        }

        PlayerPrefs.SetInt( "Gold" , gold );
        PlayerPrefs.Save();
        return notEnough;
    }

    /// <summary>
    /// GameScreen.ShowWinScreen passes GameData.Level here, so the stored value becomes the highest
    /// level won.
    /// </summary>
    public static int SetMaxScore(  int s  ) {
        if ( s > maxScore ) {
            maxScore = s;
        }

        PlayerPrefs.SetInt( "MaxScore" , maxScore );
        PlayerPrefs.Save();

        return maxScore;
    }

    public static int GetHelpSmallChickenCount() {
        if (Level >= 60)
            return HelpSmallChickenCountArray[60];
        return HelpSmallChickenCountArray[Level];
    }

    public static int GetHinderCount() {
        if (Level >= 60)
            return HinderCountArray[60];
        return HinderCountArray[Level];
    }

    public static int GetSmallChickenCount() {
        if (Level >= 60)
            return SmallChickenCountArray[60];
        return SmallChickenCountArray[Level];
    }


    public static string GetData() {

        // Filled on the first call only, with the current time in the "u" pattern minus its
        // trailing Z, which DateTime.Parse on the next line reads back as local time.
        if ( B == string.Empty ) {
            B = System.DateTime.Now.ToString( "u" ).Replace( "Z" , string.Empty );
        }
        // T is recomputed on every call as the whole seconds elapsed since B.
        T = (int)( System.DateTime.Now - System.DateTime.Parse( B ) ).TotalSeconds;

        // Scores collect as a "~"-separated list, such as "4~7" after scores 4 and 7, until they
        // are cleared below.
        if ( E == string.Empty ) {
            E = score.ToString();
        }
        else {
            E = E + "~" + score.ToString();
        }

        string s =  "DJ铲子:" + DJCZ + ",DJ石头:" + DJST + ",DJ翅膀:" + DJCB + ",DJ闪电:" + DJSD +
                    ",DJ夹子:" + DJJZ + ",FF1:" + FF1 + ",FF2:" + FF2 + ",FF3:" + FF3 +
                    ",FF4:" + FF4 + ",FF5:" + FF5 + ",S:" + maxScore + ",T:" + T +
                    ",M:" + M + ",O:" + O + ",L:" + L + ",E:" + E + ",P:" + P +
                    ",AID:" + APPID + ",B:" + B + ",Q:" + Q;

        // The chained assignment zeroes these counters after they have been copied into s. T, B,
        // L, P and Q are left alone, so B keeps its first value and T keeps counting from it.
        O =
        FF4 = 
        FF3 = 
        FF2 = 
        FF5 = 
        FF1 = 
        DJSD = 
        DJCB = 
        DJST = 
        DJJZ = 
        DJCZ = 
        M = 0;

        E = string.Empty;

        return s;
    }
}
