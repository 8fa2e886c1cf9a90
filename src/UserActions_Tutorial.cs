/*
 * Handles the tutorial scene's buttons and restarts. Trick buttons set static flags and
 * scoreThreshold on TutorialController, and each release clears the flag and restores 0.99. Update
 * reloads the tutorial when ragd is active and goes to the level list on Escape, resetting statics
 * in both cases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UserActions_Tutorial : MonoBehaviour {

    public GameObject canvasTutorial1;
    public GameObject canvasTutorial2;
    public GameObject canvasTutorialFinish;
    public GameObject ragd;
    void Update()
    {
        if (ragd.activeSelf) {
            ResetHelper.ResetStatics("Tutorial", false);
            SceneManager.LoadScene("Tutorial");
        }
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ResetHelper.ResetStatics("Tutorial", false);
            SceneManager.LoadScene("SelectLevel");
        }
    }

    public void RightRotation()
    {
        TutorialController.IsRightRotating = true;
        TutorialController.scoreThreshold = 0.7f;
    }

    public void RightRotationOff()
    {
        TutorialController.IsRightRotating = false;
        TutorialController.scoreThreshold = 0.99f;
    }

    public void LeftRotation()
    {
        TutorialController.IsLeftRotating = true;
        TutorialController.scoreThreshold = 0.7f;
    }

    public void LeftRotationOff()
    {
        TutorialController.IsLeftRotating = false;
        TutorialController.scoreThreshold = 0.99f;
    }

    public void ForwardFlip()
    {
        TutorialController.IsForwardFlip = true;
        TutorialController.scoreThreshold = 0.9f;
    }

    public void ForwardFlipOff()
    {
        TutorialController.IsForwardFlip = false;
        TutorialController.scoreThreshold = 0.99f;
    }

    public void BackFlip()
    {
        TutorialController.IsBackFlip = true;
        TutorialController.scoreThreshold = 0.9f;
    }

    public void BackFlipOff()
    {
        TutorialController.IsBackFlip = false;
        TutorialController.scoreThreshold = 0.99f;
    }

    public void TutorialOk1() {
        canvasTutorial1.SetActive(false);
    }
    /// <summary>
    /// The second panel opens with time stopped, so closing it starts time again.
    /// </summary>
    public void TutorialOk2()
    {
        Time.timeScale = 1;
        canvasTutorial2.SetActive(false);
    }

    public void TutorialStartFinish() {
        Time.timeScale = 1;
        // Marking the tutorial as seen and saving it makes board selection go straight to the
        // level list on later visits.
        CommonData.isTutorialShowed = 1;
        DataBaseHelper.Save_IsTutorialShowed();
        SceneManager.LoadScene("SelectLevel");
    }
}
