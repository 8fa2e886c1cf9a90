/*
 * Polls each frame for Escape to quit the application; Start_Action switches to the SelectBoard
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UserActions_Start : MonoBehaviour
{
    void Update()
    {
        // GetKeyDown is true only on the frame the key is pressed, so holding Escape triggers
        // once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void Start_Action()
    {
        SceneManager.LoadScene("SelectBoard");
    }
}
