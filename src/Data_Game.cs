using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The running level: score so far, the target and time limit set by Init_Game.SwitchLevel,
/// and the character's Animator.
/// </summary>
public class Data_Game : MonoBehaviour {

    public static int Score = 0;
    public static int ScoreNeed = 0;
    public static int TimeNeed = 0;
    public static Animator Anim;
}
