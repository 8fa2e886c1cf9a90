/*
 * Holds static game state shared across scenes: the tutorial flag, the saved score, the current
 * level, the unlocked level and board counts, and the selected board.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CommonData : MonoBehaviour {

    public static int isTutorialShowed = 0;
    public static int score = 0;
    public static ushort levelNumber = 1;
    public static int accessedLevelsCount = 1;

    public static int accessedBoardsCount = 1;
    public static int selectedBoard = 1;

}
