using UnityEngine;

/// <summary>
/// Statics outlive a scene load, so the rider's trick, jump and fail flags are cleared before a
/// scene starts again. With full, the Game scene's success flag and level clock restart too.
/// </summary>
public class ResetHelper {

    public static void ResetStatics(string scene, bool full) {
        if (scene == "Game") {
            CharacterColliderController.IsRightRotating = false;
            CharacterColliderController.IsLeftRotating = false;
            CharacterColliderController.IsForwardFlip = false;
            CharacterColliderController.IsBackFlip = false;
            CharacterColliderController.IsJump = false;
            CharacterColliderController.scoreThreshold = 0.99f;
            CharacterColliderController.isFailing = false;
            if (full) {
                UserActions_Game.success = false;
                CharacterColliderController.LevelStartTime = Time.time;
            }
        }
        else if (scene == "Tutorial") {
            TutorialController.IsRightRotating = false;
            TutorialController.IsLeftRotating = false;
            TutorialController.IsForwardFlip = false;
            TutorialController.IsBackFlip = false;
            TutorialController.scoreThreshold = 0.99f;
            TutorialController.isFailing = false;
        }
    }
}
