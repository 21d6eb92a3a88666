/*
 * Holds static game constants and wraps PlayerPrefs storage for settings and per-puzzle progress.
 * Each stored value has a getter and a setter overload that share one key. Per-puzzle keys join
 * the puzzle name with a suffix such as _points. Each getter writes the value it read back to
 * storage, so a missing key is saved with its default on first read.
 */
using System;
using UnityEngine;

[Serializable]
public class Configuration : UnityEngine.MonoBehaviour
{
    public Configuration()
    {
    }

    /// <summary>
    /// The star multipliers rise from bronze to silver to gold.
    /// </summary>
    [System.NonSerialized]
    public static float STARS_MULTIPLIER_BRONZE = 3.3f;

    [System.NonSerialized]
    public static float STARS_MULTIPLIER_SILVER = 4.4f;

    [System.NonSerialized]
    public static float STARS_MULTIPLIER_GOLD = 5.1f;

    [System.NonSerialized]
    public static float POINTS_COEF_1 = 116;

    [System.NonSerialized]
    public static float POINTS_COEF_2 = 10000;

    [System.NonSerialized]
    public static float POINTS_COEF_3 = 10;

    /// <summary>
    /// Identity strings for the app, exposed as static fields.
    /// </summary>
    [System.NonSerialized]
    public static string APP_NAME = "Snake Walk";

    [System.NonSerialized]
    public static string BUNDLE_IDENTIFIER = "com.velsato.snakewalkpremium";

    [System.NonSerialized]
    public static string APP_VERSION = "1.0";

    public static bool soundIsOn()
    {
        // Stored as a bool through PlayerPrefsProxy with a default of true, so sound counts as on
        // until it is switched off.
        bool value = PlayerPrefsProxy.GetBool("soundIsOn", true);
        PlayerPrefsProxy.SetBool("soundIsOn", value);
        return value;
    }

    public static void soundIsOn(bool value)
    {
        PlayerPrefsProxy.SetBool("soundIsOn", value);
    }

    public static int appLaunchCounter()
    {
        // Reads 0 until a count has been written.
        int value = UnityEngine.PlayerPrefs.GetInt("appLaunchCount", 0);
        UnityEngine.PlayerPrefs.SetInt("appLaunchCount", value);
        return value;
    }

    public static void appLaunchCounter(int value)
    {
        UnityEngine.PlayerPrefs.SetInt("appLaunchCount", value);
    }

    public static string lastScene()
    {
        // Falls back to Scenes.THE_FIRST when no scene has been saved.
        string value = UnityEngine.PlayerPrefs.GetString("lastScene", Scenes.THE_FIRST);
        UnityEngine.PlayerPrefs.SetString("lastScene", value);
        return value;
    }

    public static void lastScene(string value)
    {
        UnityEngine.PlayerPrefs.SetString("lastScene", value);
    }

    public static int pointsForPuzzle(string puzzle)
    {
        // For a puzzle named p3 the key is p3_points. GetInt with no default returns 0 for a
        // missing key.
        string key = puzzle + "_" + "points";
        int value = UnityEngine.PlayerPrefs.GetInt(key);
        UnityEngine.PlayerPrefs.SetInt(key, value);
        return value;
    }

    public static void pointsForPuzzle(string puzzle, int value)
    {
        string key = puzzle + "_" + "points";
        UnityEngine.PlayerPrefs.SetInt(key, value);
    }

    public static int resultForPuzzle(string puzzle)
    {
        // Same scheme with the _result suffix; a puzzle with no saved result reads 0.
        string key = puzzle + "_" + "result";
        int value = UnityEngine.PlayerPrefs.GetInt(key);
        UnityEngine.PlayerPrefs.SetInt(key, value);
        return value;
    }

    public static void resultForPuzzle(string puzzle, int value)
    {
        string key = puzzle + "_" + "result";
        UnityEngine.PlayerPrefs.SetInt(key, value);
    }

    public static bool isPuzzleLocked(string puzzle)
    {
        string key = puzzle + "_" + "locked";
        // Puzzles count as locked until isPuzzleLocked(puzzle, false) is stored for them.
        bool value = PlayerPrefsProxy.GetBool(key, true);
        PlayerPrefsProxy.SetBool(key, value);
        return value;
    }

    public static void isPuzzleLocked(string puzzle, bool value)
    {
        string key = puzzle + "_" + "locked";
        PlayerPrefsProxy.SetBool(key, value);
    }

    public static int lastPlayedPuzzleIndex()
    {
        // Defaults to index 0 when nothing has been played yet.
        int value = UnityEngine.PlayerPrefs.GetInt("lastPlayedPuzzleIndex", 0);
        UnityEngine.PlayerPrefs.SetInt("lastPlayedPuzzleIndex", value);
        return value;
    }

    public static void lastPlayedPuzzleIndex(int value)
    {
        UnityEngine.PlayerPrefs.SetInt("lastPlayedPuzzleIndex", value);
    }

    public static float timePurchase()
    {
        // GetFloat with no default gives 0 for a missing key.
        float value = UnityEngine.PlayerPrefs.GetFloat("timePurchase");
        UnityEngine.PlayerPrefs.SetFloat("timePurchase", value);
        return value;
    }

    public static void timePurchase(float value)
    {
        UnityEngine.PlayerPrefs.SetFloat("timePurchase", value);
    }

    public static bool pushNotifSet()
    {
        // Defaults to false, so the flag reads unset until pushNotifSet(true) is called.
        bool value = PlayerPrefsProxy.GetBool("PushNotificationsSet", false);
        PlayerPrefsProxy.SetBool("PushNotificationsSet", value);
        return value;
    }

    public static void pushNotifSet(bool val)
    {
        PlayerPrefsProxy.SetBool("PushNotificationsSet", val);
    }
}
