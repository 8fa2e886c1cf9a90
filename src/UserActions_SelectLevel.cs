/*
 * Runs the level list. Each level button sets CommonData.levelNumber and starts an async load of
 * Game, and Update shows the load's progress on the bar. Escape and Back return to board
 * selection. A finished rewarded video unlocks one more level, up to 10, saves the new count and
 * enables the buttons for all unlocked levels.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UserActions_SelectLevel : MonoBehaviour {

    public Button[] buttonsLevels;

    public GameObject canvasLoading;
    public Image progressBar;
    public AsyncOperation asyncOperator;

    public void LoadScene(string sceneName)
    {
        canvasLoading.SetActive(true);
        // The level buttons set levelNumber before calling this, because Init_Game reads it in
        // Awake of the new scene.
        asyncOperator = Application.LoadLevelAsync(sceneName);
        asyncOperator.allowSceneActivation = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("SelectBoard");
        }

        try
        {
            if (asyncOperator != null)
            {
                progressBar.fillAmount = asyncOperator.progress;
            }
        }
        catch (Exception ex)
        { 
        }
    }

    public void Back_Action() {
        SceneManager.LoadScene ("SelectBoard");
    }

    public void OpenNext_Action() {
        AdsController.Instance().onVideoFinished = new AdsController.OnVideoFinished(OpenNext);
        AdsController.Instance().TryToShowVideoBanner();
    }

    void OpenNext()
    {
        // With 10 levels unlocked, no further level can be opened.
        if (CommonData.accessedLevelsCount == 10)
        {
            return;
        }

        CommonData.accessedLevelsCount++;
        DataBaseHelper.Save_AccessLevelCount();

        OpenLevels();
    }

    public void Level1_Action() {
        CommonData.levelNumber = 1;
        LoadScene ("Game");
    }

    public void Level_2_Action() {
        CommonData.levelNumber = 2;
        LoadScene("Game");
    }

    public void Level_3_Action()
    {
        CommonData.levelNumber = 3;
        LoadScene("Game");
    }

    public void Level_4_Action()
    {
        CommonData.levelNumber = 4;
        LoadScene("Game");
    }

    public void Level_5_Action()
    {
        CommonData.levelNumber = 5;
        LoadScene("Game");
    }

    public void Level_6_Action()
    {
        CommonData.levelNumber = 6;
        LoadScene("Game");
    }

    public void Level_7_Action()
    {
        CommonData.levelNumber = 7;
        LoadScene("Game");
    }

    public void Level_8_Action()
    {
        CommonData.levelNumber = 8;
        LoadScene("Game");
    }

    public void Level_9_Action()
    {
        CommonData.levelNumber = 9;
        LoadScene("Game");
    }

    public void Level_10_Action()
    {
        CommonData.levelNumber = 10;
        LoadScene("Game");
    }

    private void OpenLevels()
    {
        // A count of 1 returns early and leaves the buttons as they are laid out in the scene.
        if (CommonData.accessedLevelsCount == 1)
        {
            return;
        }

        // Buttons are only ever enabled here, never disabled, and the array must hold at least
        // accessedLevelsCount buttons.
        for (int i = 0; i < CommonData.accessedLevelsCount; i++)
        {
            buttonsLevels[i].interactable = true;
        }
    }
}
