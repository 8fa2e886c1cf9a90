/*
 * Watches for a failed run in the Game scene and restarts it. A failure is either the ragdoll
 * object being active or the static CharacterColliderController.isFailing flag. Either one stops
 * the character's rigidbody, swaps the main canvas for the lose canvas and records the first
 * failing frame in time_Failing. More than one second later it clears the score and the failing
 * flag, resets statics through ResetHelper and reloads Game. SwitchLevel holds the same per-level
 * start positions as Init_Game and restores the rotation saved in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FailController : MonoBehaviour
{
    public GameObject gameObject_Character1;
    public GameObject gameObject_Character;
    public GameObject gameObject_CharacterRagdoll;
    public Rigidbody rigidbody_Character1;

    public Text textScore;

    public GameObject buttonGas;
    public GameObject buttonForward;
    public GameObject mainCanvas;
    public GameObject loseCanvas;
    Quaternion startQuaternion;
    private float time_Failing;

    void Start ()
    {
        // The rotation is saved once at scene start so that SwitchLevel can put the character back
        // in its starting orientation.
        startQuaternion = gameObject_Character1.transform.rotation;
    }

    void Update ()
    {
        CheckFail();
    }

    private void CheckFail()
    {
        if (gameObject_CharacterRagdoll.activeSelf)
        {
            // Velocity is zeroed on every frame, which holds the character still while the lose
            // screen shows.
            rigidbody_Character1.velocity = new Vector3(0, 0, 0);

            // A time_Failing of 0 means no failure has been timed yet, so only the first failing
            // frame sets it. For example, failing at 30.2 reloads on the first frame after 31.2.
            if (time_Failing == 0)
            {
                time_Failing = Time.time;
            }

            mainCanvas.SetActive(false);
            loseCanvas.SetActive(true);

            if (Time.time - time_Failing > 1 && time_Failing != 0)
            {
                time_Failing = 0;
                Data_Game.Score = 0;
                textScore.text = "0";
                // The flag is static and keeps its value across the scene load, so the new run
                // would fail at once if it were not cleared here.
                CharacterColliderController.isFailing = false;
                ResetHelper.ResetStatics("Game", false);
                SceneManager.LoadScene("Game");
            }
        }
        // This is a separate check, not an else. When both conditions hold, the first block has
        // already set time_Failing, so this block uses the same start time.
        if (CharacterColliderController.isFailing)
        {
            rigidbody_Character1.velocity = new Vector3(0, 0, 0);
            if (time_Failing == 0)
            {
                time_Failing = Time.time;
            }

            mainCanvas.SetActive(false);
            loseCanvas.SetActive(true);

            if (Time.time - time_Failing > 1 && time_Failing != 0)
            {
                time_Failing = 0;
                Data_Game.Score = 0;
                textScore.text = "0";
                CharacterColliderController.isFailing = false;
                ResetHelper.ResetStatics("Game", false);
                SceneManager.LoadScene("Game");
            }
        }
    }

    private void SwitchLevel()
    {
        gameObject_Character1.transform.rotation = startQuaternion;
        mainCanvas.SetActive(true);
        loseCanvas.SetActive(false);
        CharacterColliderController.LevelStartTime = Time.time;
        // A levelNumber outside 1 to 10 leaves the position unchanged.
        switch (CommonData.levelNumber)
        {
            case 1:
                gameObject_Character1.transform.position = new Vector3(-45, 1.35f, 180);
                break;
            case 2:
                gameObject_Character1.transform.position = new Vector3(203.8f, 1.35f, -68f);
                break;
            case 3:
                gameObject_Character1.transform.position = new Vector3(132, 1.35f, -68);
                break;
            case 4:
                gameObject_Character1.transform.position = new Vector3(203.8f, 1.35f, -10);
                break;
            case 5:
                gameObject_Character1.transform.position = new Vector3(35, 1.35f, 142);
                break;
            case 6:
                gameObject_Character1.transform.position = new Vector3(35.45f, 5.2f, 198.9f);
                break;
            case 7:
                gameObject_Character1.transform.position = new Vector3(190f, 54, 50.175f);
                break;
            case 8:
                gameObject_Character1.transform.position = new Vector3(140, 1.35f, 118.6f);
                break;
            case 9:
                gameObject_Character1.transform.position = new Vector3(221.7f, 41.7f, 121.6f);
                break;
            case 10:
                gameObject_Character1.transform.position = new Vector3(80, 59.75f, 34.9f);
                break;
        }
    }
}
