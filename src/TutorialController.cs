/*
 * Drives the tutorial character's air tricks and its crash check. While DownTrigger_Tutorial
 * reports no ground contact, static flags set by UserActions_Tutorial do two things each frame.
 * Rotation turns the board's centre-of-mass object at 360 degrees per second, and flips turn the
 * sedan object at 120 degrees per second. A trigger hit by any object not listed stops the
 * character. If the character is moving fast at that moment, the hit also swaps in the ragdoll and
 * sets isFailing.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public GameObject gameObject_Sedan;
    public GameObject gameObject_Character;
    public GameObject gameObject_Howerboard;
    public GameObject gameObject_CharacterRagdoll;

    public GameObject gameObject_FrontCollider;
    public GameObject gameObject_BackCollider;
    public GameObject gameObject_HowerboardCOM;

    public Rigidbody rigidbody_Character;

    float time_InAir;
    float time_FlipKick;
    float time_Failing;
    float time_ScoreThreshold;
    float distanceRollback;

    public static float scoreThreshold = 0.99f;
    public static bool IsRightRotating { get; set; }
    public static bool IsLeftRotating { get; set; }
    public static bool IsForwardFlip { get; set; }
    public static bool IsBackFlip { get; set; }

    bool isFliping;
    bool isCollidersUpping;
    bool isCollidersDowning;
    public static bool isFailing;

    void Update()
    {
        Rotating();
        ForwardFliping();
        BackFliping();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Road Block" ||
            other.name == "RotatingTrigger" ||
            other.name == "ChelCollider" ||
            other.name == "Line001" ||
            other.name == "Line002" ||
            other.name == "mixamorig:Head" ||
            other.tag == "Build")
        {
            return;
        }

        // The limits are 3 on x and 5 on y and z, checked per axis. For example, a velocity of (0,
        // -6, 1) breaks the y limit and fails, while (2, -4, 4) only stops the character.
        if (rigidbody_Character.velocity.x > 3 ||
            rigidbody_Character.velocity.y > 5 || 
            rigidbody_Character.velocity.z > 5 ||
            rigidbody_Character.velocity.x < -3 ||
            rigidbody_Character.velocity.y < -5 || 
            rigidbody_Character.velocity.z < -5) {
            gameObject_Character.SetActive(false);
            gameObject_CharacterRagdoll.SetActive(true);
            rigidbody_Character.velocity = new Vector3(0, 0, 0);
            isFailing = true;
            time_Failing = Time.time;
        }
        else {
            rigidbody_Character.velocity = new Vector3(0, 0, 0);
        }
    }

    private void Rotating()
    {
        // Rotation and flips apply only in the air, as reported by
        // DownTrigger_Tutorial.IsOnTriggerStay.
        if (IsRightRotating && !DownTrigger_Tutorial.IsOnTriggerStay)
        {
            // Scaled by deltaTime, a held button turns the object one full turn per second of
            // scaled time, and the turn stops while timeScale is 0.
            gameObject_HowerboardCOM.transform.Rotate(new Vector3(0, 360 * Time.deltaTime, 0));
        }
        else if (IsLeftRotating && !DownTrigger_Tutorial.IsOnTriggerStay)
        {
            gameObject_HowerboardCOM.transform.Rotate(new Vector3(0, -360 * Time.deltaTime, 0));
        }
        else if (!IsForwardFlip)
        {
            gameObject_HowerboardCOM.transform.rotation = Quaternion.identity;
        }
    }

    private void ForwardFliping()
    {
        if (IsForwardFlip && !DownTrigger_Tutorial.IsOnTriggerStay)
        {
            // Flips turn the sedan object rather than the COM object, so a flip and a rotation can
            // combine; one full flip takes 3 seconds.
            gameObject_Sedan.transform.Rotate(new Vector3(120 * Time.deltaTime, 0, 0));
        }
    }
    private void BackFliping()
    {
        if (IsBackFlip && !DownTrigger_Tutorial.IsOnTriggerStay)
        {
            gameObject_Sedan.transform.Rotate(new Vector3(-120 * Time.deltaTime, 0, 0));
        }
    }
}
