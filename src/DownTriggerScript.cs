using UnityEngine;

/// <summary>
/// Ground sensor for the Game scene: IsOnTriggerStay is on while the board touches ground and
/// off once it leaves it.
/// </summary>
public class DownTriggerScript : MonoBehaviour
{
    public static bool IsOnTriggerStay { get; set; }

    void OnTriggerEnter(Collider other) {
        if (!IsVehiclePart(other)) {
            IsOnTriggerStay = true;
        }
    }

    void OnTriggerExit(Collider other) {
        if (!IsVehiclePart(other)) {
            IsOnTriggerStay = false;
        }
    }

    // Contacts with the vehicle's own wheels and colliders are ignored, so only other objects
    // count as ground.
    private static bool IsVehiclePart(Collider other) {
        return other.name == "Wheel_FL" ||
            other.name == "Wheel_FR" ||
            other.name == "Wheel_RL" ||
            other.name == "Wheel_RR" ||
            other.name == "ChelCollider" ||
            other.name == "FrontCollider" ||
            other.name == "BackCollider";
    }
}
