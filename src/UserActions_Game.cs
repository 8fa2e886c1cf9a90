/*
 * Handles the in-game buttons and level completion. Button handlers set static trick flags and
 * scoreThreshold on CharacterColliderController, with press and release as separate methods; each
 * release restores the threshold to 0.99. Update compares the run score with Data_Game.ScoreNeed.
 * Five seconds after the target is reached, it credits the score, unlocks and advances the level,
 * and freezes time behind the success canvas. The success canvas buttons restore the time scale
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UserActions_Game : MonoBehaviour {

    /// <summary>
    /// The flag is static, so it keeps its value across scene loads; while it is true, no second
    /// success is scheduled.
    /// </summary>
    public static bool success = false;
    
    public GameObject canvasPause;
    public GameObject canvasSuccess;

    void Start ()
    {
        Debug.Log(CommonData.accessedLevelsCount);
        Debug.Log(CommonData.levelNumber);
    }

    void Update ()
    {
        if (Data_Game.Score >= Data_Game.ScoreNeed && !success) {
            success = true;
            // Invoke waits in scaled time, so pausing during these five seconds delays the success
            // screen.
            Invoke ("_LoadCanvas", 5);
        }

        if (Input.GetKeyDown (KeyCode.Escape)) {
            ResetHelper.ResetStatics ("Game", true);
            SceneManager.LoadScene ("SelectLevel");
        }
	}

    private void _LoadCanvas() {
        // The run's points are added to the saved total, which the board shop spends.
        CommonData.score += Data_Game.Score;
        DataBaseHelper.Save_Score();

        // Only finishing the highest unlocked level unlocks the next one. For example, with 4
        // levels unlocked, clearing level 4 raises the count to 5, while replaying level 2 changes
        // nothing.
        if (CommonData.accessedLevelsCount < 10 && 
            CommonData.accessedLevelsCount == CommonData.levelNumber) {
            CommonData.accessedLevelsCount++;
            DataBaseHelper.Save_AccessLevelCount();
        }

        // levelNumber is advanced so that Next_Action reloads Game on the following level; after
        // level 10 it stays 10, the last level SwitchLevel handles.
        if (CommonData.levelNumber < 10) {
            CommonData.levelNumber++;
        }
        canvasSuccess.SetActive(true);
        Time.timeScale = 0;     
    }


    public void Jump() {
        ResetHelper.ResetStatics("Game", false);
        // Jump and flip presses are ignored while the jump animation is playing; releases are not.
        if (!Data_Game.Anim.GetBool ("IsJump")) {
            CharacterColliderController.IsJump = true;
        }
    }

    public void RightRotation() {
        CharacterColliderController.IsRightRotating = true;
        // While a trick is held, the threshold is lowered: 0.8 for rotations and 0.9 for flips.
        CharacterColliderController.scoreThreshold = 0.8f;
    }

    public void RightRotationOff() {
        CharacterColliderController.IsRightRotating = false;
        CharacterColliderController.scoreThreshold = 0.99f;
    }

    public void LeftRotation() {
        CharacterColliderController.IsLeftRotating = true;
        CharacterColliderController.scoreThreshold = 0.8f;
    }

    public void LeftRotationOff() {
        CharacterColliderController.IsLeftRotating = false;
        CharacterColliderController.scoreThreshold = 0.99f;
    }

    public void ForwardFlip() {
        if (!Data_Game.Anim.GetBool ("IsJump")) {
            CharacterColliderController.IsForwardFlip = true;
            CharacterColliderController.scoreThreshold = 0.9f;
        }
    }

    public void ForwardFlipOff() {
        CharacterColliderController.IsForwardFlip = false;
        CharacterColliderController.scoreThreshold = 0.99f;
    }

    public void BackFlip() {
        if (!Data_Game.Anim.GetBool("IsJump"))
        {
            CharacterColliderController.IsBackFlip = true;
            CharacterColliderController.scoreThreshold = 0.9f;
        }
    }

    public void BackFlipOff() {
        CharacterColliderController.IsBackFlip = false;
        CharacterColliderController.scoreThreshold = 0.99f;
    }


    public void Pause_Action() {
        canvasPause.SetActive (true);
        Time.timeScale = 0;
    }

    public void Resume_Action() {
        canvasPause.SetActive (false);
        Time.timeScale = 1;
    }

    public void Next_Action() {
        canvasSuccess.SetActive(false);
        Time.timeScale = 1;
        SceneManager.LoadScene ("Game");
    }

    public void Resume_Menu() {
        canvasSuccess.SetActive(false);
        Time.timeScale = 1;
        SceneManager.LoadScene ("SelectBoard");
    }
}
