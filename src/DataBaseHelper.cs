/*
 * Pairs one Save_ and one Load_ method per key: each Save_ writes one CommonData field under its
 * key and flushes at once, and each Load_ reads that key back with its default, so a key renamed
 * on one side alone makes Load_ fall back to the default.
 */
using UnityEngine;

/// <summary>
/// Saves CommonData's progress through PlayerPrefs and loads it back; a new player loads 1 for
/// both counts and 0 for the rest.
/// </summary>
public class DataBaseHelper {

    public static void Save_Score() {
        Save("Score", CommonData.score);
    }

    public static int Load_Score() {
        return PlayerPrefs.GetInt("Score", 0);
    }

    public static void Save_AccessLevelCount() {
        Save("AccessLevelCount", CommonData.accessedLevelsCount);
    }

    public static int Load_AccessLevelCount() {
        return PlayerPrefs.GetInt("AccessLevelCount", 1);
    }

    public static void Save_AccessBoardCount() {
        Save("AccessBoardCount", CommonData.accessedBoardsCount);
    }

    public static int Load_AccessBoardCount() {
        return PlayerPrefs.GetInt("AccessBoardCount", 1);
    }

    public static void Save_SelectedBoard() {
        Save("SelectedBoard", CommonData.selectedBoard);
    }

    public static int Load_SelectedBoard() {
        return PlayerPrefs.GetInt("SelectedBoard", 0);
    }

    public static void Save_IsTutorialShowed() {
        Save("IsTutorialShowed", CommonData.isTutorialShowed);
    }

    public static int Load_IsTutorialShowed() {
        return PlayerPrefs.GetInt("IsTutorialShowed", 0);
    }

    /// <summary>
    /// Flushing after every SetInt puts each value on disk as it changes, so a later launch can
    /// load it even if this one ends right after.
    /// </summary>
    private static void Save(string key, int value) {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
