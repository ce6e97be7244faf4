// Plain stand-in for the car-controller asset, which cannot be had here: only the members that the
// scripts use. The host sets the inputs and the engine heat; there is no driving model.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float gasInput, handbrakeInput, engineHeat;
    public bool engineRunning = true;
    public GameObject FrontLeftWheelCollider, FrontRightWheelCollider;
    public Rigidbody rigid => GetComponent<Rigidbody>();
    /// <summary>Speed in km/h.</summary>
    public float speed => rigid.velocity.magnitude * 3.6f;
    public void KillEngine() { engineRunning = false; }
}

public class RCC_Camera : MonoBehaviour { }
