using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Init_SelectLevel : MonoBehaviour {

    public Button[] buttonsLevels;

    void Awake() {
        OpenLevels();
    }

    private void OpenLevels() {
        if (CommonData.accessedLevelsCount == 1) {
            return;
        }

        // The loop runs to count minus 1, so one fewer button is enabled here than in
        // UserActions_SelectLevel.OpenLevels. For example, a count of 3 enables buttons 0 and 1.
        for (int i = 0; i < CommonData.accessedLevelsCount - 1; i++) {
            buttonsLevels[i].interactable = true;
        }
    }
}
