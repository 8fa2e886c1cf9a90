/*
 * Holds the static price of the board currently offered for purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Data_SelectBoard : MonoBehaviour {

    public static int price = 0;
}
