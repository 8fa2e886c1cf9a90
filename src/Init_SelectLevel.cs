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

        // The loop enables buttons 0 through count minus 1, as UserActions_SelectLevel.OpenLevels
        // does. For example, a count of 3 enables buttons 0, 1 and 2.
        for (int i = 0; i < CommonData.accessedLevelsCount; i++) {
            buttonsLevels[i].interactable = true;
        }
    }
}
