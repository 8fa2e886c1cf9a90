/*
 * On Awake in the start scene, loads saved progress through DataBaseHelper into the CommonData
 * statics, which later scenes read, and logs each loaded value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Init_Start : MonoBehaviour {

	private void Awake() {
        Init();
	}


    private void Init()
    {
        CommonData.isTutorialShowed = DataBaseHelper.Load_IsTutorialShowed();

        CommonData.accessedLevelsCount = DataBaseHelper.Load_AccessLevelCount();
        CommonData.accessedBoardsCount = DataBaseHelper.Load_AccessBoardCount();

        CommonData.selectedBoard = DataBaseHelper.Load_SelectedBoard();
        CommonData.score = DataBaseHelper.Load_Score();

        Debug.Log("accessedLevelsCount: " + CommonData.accessedLevelsCount);
        Debug.Log("accessedBoardsCount: " + CommonData.accessedBoardsCount);
        Debug.Log("selectedBoard: " + CommonData.selectedBoard);
        Debug.Log("score: " + CommonData.score);
        Debug.Log("tutorial: " + CommonData.isTutorialShowed);
    }
}
