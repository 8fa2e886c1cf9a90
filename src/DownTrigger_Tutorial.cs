/*
 * Tracks whether the tutorial board is touching ground and switches the control buttons and
 * tutorial panels to match. Contact with any object other than the listed wheel and body colliders
 * sets IsOnTriggerStay at once. Leaving contact only schedules a clear, which Update applies half
 * a second later. _RenderButtons runs each frame: it shows the gas, brake and steering buttons on
 * the ground and the flip and rotation buttons in the air, and it stops time to open the second
 * and finish panels. IsOnTriggerStay is static, and TutorialController reads it so that tricks
 * apply only in the air.
 */
using UnityEngine;

public class DownTrigger_Tutorial : MonoBehaviour
{
    public GameObject ragd;
    public GameObject character;
    public GameObject canvasTutorial_1;
    public GameObject canvasTutorial_2;
    public GameObject canvasTutorialFinish;
    public GameObject centerTrigger;
    public GameObject buttonGas;
    public GameObject buttonBrake;
    public GameObject buttonLeft;
    public GameObject buttonRight;
    public GameObject buttonForwardFlip;
    public GameObject buttonBackFlip;
    public GameObject buttonLeftRotation;
    public GameObject buttonRightRotation;
    float time_LeftGround;

    bool isTutorialOpen;

    public static bool IsOnTriggerStay { get; set; }

    void OnTriggerStay(Collider other) {
        // The board's own wheels and body colliders are skipped, so only other objects count as
        // ground.
        if (other.name == "Wheel_FL" ||
            other.name == "Wheel_FR" ||
            other.name == "Wheel_RL" ||
            other.name == "Wheel_RR" ||
            other.name == "ChelCollider" ||
            other.name == "FrontCollider" ||
            other.name == "BackCollider")
        {
            return;
        }
        time_LeftGround = 0;
        IsOnTriggerStay = true;
    }

    void OnTriggerEnter(Collider other) {
        if (other.name == "Wheel_FL" ||
            other.name == "Wheel_FR" ||
            other.name == "Wheel_RL" ||
            other.name == "Wheel_RR" ||
            other.name == "ChelCollider" ||
            other.name == "FrontCollider" ||
            other.name == "BackCollider")
        {
            return;
        }
        time_LeftGround = 0;
        IsOnTriggerStay = true;
    }

    void OnTriggerExit(Collider other) {
        if (other.name == "Wheel_FL" ||
            other.name == "Wheel_FR" ||
            other.name == "Wheel_RL" ||
            other.name == "Wheel_RR" ||
            other.name == "ChelCollider" ||
            other.name == "FrontCollider" ||
            other.name == "BackCollider")
        {
            return;
        }

        // The board counts as airborne once it has been off the ground for 0.5 seconds from this
        // exit; touching ground again clears time_LeftGround and cancels it.
        time_LeftGround = Time.time;
    }

    void Update()
    {
        // A time_LeftGround of 0 means no exit is pending. For example, an exit at 12.0 clears the
        // flag on the first frame at or after 12.5.
        if (time_LeftGround != 0 && Time.time - time_LeftGround >= 0.5)
        {
            time_LeftGround = 0;
            IsOnTriggerStay = false;
        }
        _RenderButtons();
    }

    void _RenderButtons()
    {
        if (buttonForwardFlip.activeSelf && 
            !canvasTutorial_1.activeSelf && 
            !isTutorialOpen)
        {
            // The second panel opens once the character passes x 19.6 while the flip buttons are
            // showing and the first panel is closed; isTutorialOpen stops it from opening again.
            if (character.transform.position.x > 19.6)
            {
                Time.timeScale = 0;
                isTutorialOpen = true;
                canvasTutorial_2.SetActive(true);
            }
        }
        // After the second panel has opened, touching ground again opens the finish panel and
        // stops time on every frame.
        if (IsOnTriggerStay && isTutorialOpen == true)
        {
            canvasTutorialFinish.SetActive(true);
            Time.timeScale = 0;
        }

        buttonGas.SetActive(IsOnTriggerStay);
        buttonBrake.SetActive(IsOnTriggerStay);
        buttonLeft.SetActive(IsOnTriggerStay);
        buttonRight.SetActive(IsOnTriggerStay);

        buttonForwardFlip.SetActive(!IsOnTriggerStay);
        buttonBackFlip.SetActive(!IsOnTriggerStay);
        buttonLeftRotation.SetActive(!IsOnTriggerStay);
        buttonRightRotation.SetActive(!IsOnTriggerStay);
    }
}
