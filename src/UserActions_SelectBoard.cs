/*
 * Runs the board selection screen. The left and right arrows cycle CommonData.selectedBoard
 * through the howerboards array with wrap-around. Each change re-renders the shown board, the buy
 * or play button, the price and the score. Boards below accessedBoardsCount are owned. Buying a
 * board or finishing a rewarded video changes the score and saves it through DataBaseHelper. Next
 * saves the selection, then opens the tutorial with an async load on the first visit, or the level
 * list otherwise.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UserActions_SelectBoard : MonoBehaviour {
    
    public GameObject buttonBuy;
    public GameObject buttonPlay;

    public Text textPrize;
    public Text textScore;

    public GameObject[] howerboards;

    public GameObject canvasLoading;
    public Image progressBar;
    /// <summary>
    /// The value is set by LoadTutorial, and Update copies its progress into the bar.
    /// </summary>
    public AsyncOperation asyncOperator;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Start");
        }

        // asyncOperator stays null until a load starts, so the bar follows it only from then.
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

    public void Action_Next() {
        
        DataBaseHelper.Save_SelectedBoard();
        // A value of 0 means the tutorial has not been finished; UserActions_Tutorial sets it to
        // 1.
        if (CommonData.isTutorialShowed == 0)
        {
            LoadTutorial();
        }
        else
        {
            SceneManager.LoadScene("SelectLevel");
        }
	}

    public void LoadTutorial()
    {
        canvasLoading.SetActive(true);
        // The async load lets Update draw its progress on the loading canvas. Activation is
        // allowed, so the scene switches as soon as it has loaded.
        asyncOperator = Application.LoadLevelAsync("Tutorial");
        asyncOperator.allowSceneActivation = true;
    }

    public void Action_Left() {
        if (CommonData.selectedBoard > 0)
        {
            CommonData.selectedBoard--;
        }
        else
        {
            // Wraps from the first board to the last. For example, with 3 boards, index 0 goes to
            // 2.
            CommonData.selectedBoard = howerboards.Length - 1;
        }
        RenderComponent();
    }

    public void Action_Right() {
        if (CommonData.selectedBoard < howerboards.Length - 1)
        {
            CommonData.selectedBoard++;
        }
        else {
            // Wraps from the last board back to index 0.
            CommonData.selectedBoard = 0;
        }
        RenderComponent();
	}

    public void Action_Buy() {
        // price comes from RenderPrice; if the shown board has no priced case, price is still 0
        // and the purchase is free.
        if (CommonData.score >= Data_SelectBoard.price) {
            CommonData.score -= Data_SelectBoard.price;
            DataBaseHelper.Save_Score();

            // Ownership is a count, not a set: boards are owned in index order, so buying a board
            // owns it and every board below it.
            CommonData.accessedBoardsCount = CommonData.selectedBoard + 1;
            DataBaseHelper.Save_AccessBoardCount();

            RenderComponent();
        }
    }

    public void Action_GetMoney() {
        // Registers GetMoney as the video-finished callback before asking for the video.
        AdsController.Instance().onVideoFinished = new AdsController.OnVideoFinished(GetMoney);
        AdsController.Instance().TryToShowVideoBanner();
    }

    void GetMoney()
    {
        CommonData.score += 1000;
        DataBaseHelper.Save_Score();
        RenderComponent();
    }

    private void RenderComponent() {
        RenderBoards ();
        RenderButtons ();
        RenderPrice ();
        RenderScore ();
    }

	private void RenderBoards () {
        foreach (GameObject howerboard in howerboards) {
			howerboard.SetActive (false);
		}
        // Hiding every board first leaves only the selected one visible.
        howerboards[CommonData.selectedBoard].SetActive(true);
	}

    private void RenderButtons() {
        // An index below the owned count means the board is owned. For example, a count of 2 owns
        // boards 0 and 1, so board 2 shows Buy.
        if (CommonData.selectedBoard < CommonData.accessedBoardsCount) {
            buttonBuy.SetActive(false);
            buttonPlay.SetActive(true);
        } else {
            buttonBuy.SetActive(true);
            buttonPlay.SetActive(false);
        }
    }

    private void RenderPrice() {
        // This reads the Buy button's state, so RenderButtons must run first, as RenderComponent
        // orders them. Board 1 costs 10000 and board 2 costs 25000.
        if (buttonBuy.activeSelf) {
            switch (CommonData.selectedBoard) {
                case 1:
                    Data_SelectBoard.price = 10000;
                    textPrize.text = "$ " + Data_SelectBoard.price;
                    break;
                case 2:
                    Data_SelectBoard.price = 25000;
                    textPrize.text = "$ " + Data_SelectBoard.price;
                    break;
            }
        }
    }

    private void RenderScore() {
        textScore.text = CommonData.score.ToString();
    }

}
