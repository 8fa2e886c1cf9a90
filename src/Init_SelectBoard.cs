/*
 * When the board selection scene starts, shows the selected board and the saved score and resets
 * the purchase price to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Init_SelectBoard : MonoBehaviour {

    public GameObject[] howerboards;

    public Text textScore;

    void Start ()
    {
        howerboards[CommonData.selectedBoard].SetActive(true);
        textScore.text = CommonData.score.ToString();
        Data_SelectBoard.price = 0;
    }
}
