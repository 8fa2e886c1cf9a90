/*
 * Sets up a Game scene run in Awake, before any Start runs. It resets the time scale and the run
 * score, then stores the Animator of the object named Character in Data_Game.Anim for the input
 * handlers and shows the selected board. Next it picks the level's required score, required time
 * and start pose from CommonData.levelNumber. Finally it resets statics through ResetHelper and
 * requests the large banner ad. Start writes the required score to its label afterwards, so the
 * label reads the value that SwitchLevel set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Init_Game : MonoBehaviour {

    public GameObject character_GameObject;

    public GameObject[] boardObjects;

    public Text score_Text;
    public Text scoreNeed_Text;

    private void Awake() {
        Init();
    }

    private void Start() {
        scoreNeed_Text.text = Data_Game.ScoreNeed.ToString();
    }
    private void Init() {
        // Time.timeScale is global and keeps its value across scene loads, so a run entered from a
        // paused or success screen would stay frozen without this reset.
        Time.timeScale = 1;
        InitData();
        InitComponents();
        SwitchLevel();
        ResetHelper.ResetStatics("Game", true);

        AdsController.Instance().TryToShowLargeBanner();
    }
    private void InitData() {
        Data_Game.Score = 0;
    }
    private void InitComponents() {
        // Find looks objects up by name and finds only active ones, so the character must be named
        // Character and be active when Awake runs.
        Data_Game.Anim = GameObject.Find("Character").GetComponent<Animator>();

        score_Text.text = Data_Game.Score.ToString();

        // selectedBoard is used as a zero-based index, so boardObjects must list the boards in the
        // same order as the selection screen's array.
        boardObjects[CommonData.selectedBoard].SetActive(true);
    }

    private void SwitchLevel() {
        character_GameObject.transform.Rotate(new Vector3(0, 0, 0));
        // ScoreNeed rises from 100 at level 1 to 500 at level 10, and TimeNeed rises by 10 per
        // level, from 91 to 181. Rotate adds to the current rotation, so each yaw is relative to
        // the rotation the character has in the scene. A level outside 1 to 10 keeps the previous
        // statics.
        switch (CommonData.levelNumber) {
            case 1:
                Data_Game.ScoreNeed = 100;
                Data_Game.TimeNeed = 91;
                character_GameObject.transform.position = new Vector3(-45, 1.35f, 180);
                character_GameObject.transform.Rotate(new Vector3(0, 180, 0));
                break;
            case 2:
                Data_Game.ScoreNeed = 120;
                Data_Game.TimeNeed = 101;
                character_GameObject.transform.position = new Vector3(203.8f, 1.35f, -68f);
                character_GameObject.transform.Rotate(new Vector3(0, 90, 0));
                break;
            case 3:
                Data_Game.ScoreNeed = 150;
                Data_Game.TimeNeed = 111;
                character_GameObject.transform.position = new Vector3(132, 1.35f, -68);
                character_GameObject.transform.Rotate(new Vector3(0, 90, 0));
                break;
            case 4:
                Data_Game.ScoreNeed = 200;
                Data_Game.TimeNeed = 121;
                character_GameObject.transform.position = new Vector3(203.8f, 1.35f, -10);
                character_GameObject.transform.Rotate(new Vector3(0, 90, 0));
                break;
            case 5:
                Data_Game.ScoreNeed = 250;
                Data_Game.TimeNeed = 131;
                character_GameObject.transform.position = new Vector3(35, 1.35f, 142);
                character_GameObject.transform.Rotate(new Vector3(0, 180, 0));
                break;
            case 6:
                Data_Game.ScoreNeed = 300;
                Data_Game.TimeNeed = 141;
                character_GameObject.transform.position = new Vector3(35.45f, 5.2f, 198.9f);
                character_GameObject.transform.Rotate(new Vector3(0, 180, 0));
                break;
            case 7:
                Data_Game.ScoreNeed = 350;
                Data_Game.TimeNeed = 151;
                character_GameObject.transform.position = new Vector3(190f, 54, 50.175f);
                character_GameObject.transform.Rotate(new Vector3(0, -35, 0));
                break;
            case 8:
                Data_Game.ScoreNeed = 400;
                Data_Game.TimeNeed = 161;
                character_GameObject.transform.position = new Vector3(140, 1.35f, 118.6f);
                character_GameObject.transform.Rotate(new Vector3(0, 90, 0));
                break;
            case 9:
                Data_Game.ScoreNeed = 450;
                Data_Game.TimeNeed = 171;
                character_GameObject.transform.position = new Vector3(221.7f, 41.7f, 121.6f);
                character_GameObject.transform.Rotate(new Vector3(0, 90, 0));
                break;
            case 10:
                Data_Game.ScoreNeed = 500;
                Data_Game.TimeNeed = 181;
                character_GameObject.transform.position = new Vector3(80, 59.75f, 34.9f);
                character_GameObject.transform.Rotate(new Vector3(0, 0, 0));
                break;
        }
    }
}
