/*
 * Replaces the character with its ragdoll when the head trigger touches any object whose name is
 * not in the listed set, which includes the board's own colliders and the character's head bone.
 */
using UnityEngine;

public class HeadTrigger : MonoBehaviour
{
    public GameObject gameObject_Character;
	public GameObject gameObject_CharacterRagdoll;

	void OnTriggerEnter(Collider other) {
        if (other.name == "Road Block" ||
            other.name == "RotatingTrigger" ||
            other.name == "ChelCollider" ||
            other.name == "Line001" ||
            other.name == "Line002" ||
            other.name == "FrontCollider" ||
            other.name == "BackCollider" ||
            other.name == "mixamorig:Head")
        {
            return;
        }
        else
        {
            gameObject_Character.SetActive (false);
			gameObject_CharacterRagdoll.SetActive (true);
        }
	}
}
