using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rider of the Game scene: turns and flips in the air, jumps from the ground, scores the
/// tricks, and fails the run on a hard impact or when the level's time limit passes.
/// </summary>
public class CharacterColliderController : MonoBehaviour
{
    public GameObject gameObject_Sedan;
    public GameObject gameObject_Character;
    public GameObject gameObject_CharacterRagdoll;
    public GameObject gameObject_HowerboardCOM;

    public Rigidbody rigidbody_Character;

    public Text text_Score;

    bool isTrickScored;
    bool isInAir;

    public static float scoreThreshold = 0.99f;
    /// <summary>
    /// Time.time when the level clock started; the run fails once Data_Game.TimeNeed has passed.
    /// </summary>
    public static float LevelStartTime;
    public static bool IsJump { get; set; }
    public static bool IsRightRotating { get; set; }
    public static bool IsLeftRotating { get; set; }
    public static bool IsForwardFlip { get; set; }
    public static bool IsBackFlip { get; set; }

    public static bool isFailing;

    void Update()
    {
        Rotating();
        ForwardFliping();
        BackFliping();
        Jumping();
        Scoring();

        if (Time.time - LevelStartTime > Data_Game.TimeNeed)
        {
            isFailing = true;
        }
    }

    /// <summary>
    /// As in the tutorial: a velocity above 3 on x, or above 5 on y or z, in either direction,
    /// knocks the rider off and fails the run. Slower hits only stop the body.
    /// </summary>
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

        Vector3 velocity = rigidbody_Character.velocity;
        if (velocity.x > 3 || velocity.y > 5 || velocity.z > 5 ||
            velocity.x < -3 || velocity.y < -5 || velocity.z < -5) {
            gameObject_Character.SetActive(false);
            gameObject_CharacterRagdoll.SetActive(true);
            isFailing = true;
        }
        rigidbody_Character.velocity = new Vector3(0, 0, 0);
    }

    private void Rotating()
    {
        if (IsRightRotating && !DownTriggerScript.IsOnTriggerStay)
        {
            gameObject_HowerboardCOM.transform.Rotate(new Vector3(0, 360 * Time.deltaTime, 0));
        }
        else if (IsLeftRotating && !DownTriggerScript.IsOnTriggerStay)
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
        if (IsForwardFlip && !DownTriggerScript.IsOnTriggerStay)
        {
            gameObject_Sedan.transform.Rotate(new Vector3(120 * Time.deltaTime, 0, 0));
        }
    }

    private void BackFliping()
    {
        if (IsBackFlip && !DownTriggerScript.IsOnTriggerStay)
        {
            gameObject_Sedan.transform.Rotate(new Vector3(-120 * Time.deltaTime, 0, 0));
        }
    }

    /// <summary>
    /// A jump starts only from the ground; the "IsJump" animation stays on until the board lands
    /// again.
    /// </summary>
    private void Jumping()
    {
        if (IsJump && DownTriggerScript.IsOnTriggerStay)
        {
            Data_Game.Anim.SetBool("IsJump", true);
            rigidbody_Character.velocity = new Vector3(rigidbody_Character.velocity.x, 5, rigidbody_Character.velocity.z);
        }
        IsJump = false;

        if (!DownTriggerScript.IsOnTriggerStay)
        {
            isInAir = true;
        }
        else if (isInAir)
        {
            isInAir = false;
            Data_Game.Anim.SetBool("IsJump", false);
        }
    }

    /// <summary>
    /// A trick scores 10 each time, in the air, the board's turn or the flip comes to
    /// scoreThreshold; it scores again only after falling back below it.
    /// </summary>
    private void Scoring()
    {
        float trick = System.Math.Max(System.Math.Abs(gameObject_HowerboardCOM.transform.rotation.y),
                                      System.Math.Abs(gameObject_Sedan.transform.rotation.x));
        if (trick < scoreThreshold)
        {
            isTrickScored = false;
        }
        else if (!isTrickScored && !DownTriggerScript.IsOnTriggerStay)
        {
            isTrickScored = true;
            Data_Game.Score += 10;
            text_Score.text = Data_Game.Score.ToString();
        }
    }
}
