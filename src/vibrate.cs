/*
 * Vibrates the handheld device and logs a message when a button calls it.
 */
using UnityEngine;
public class vibrate : MonoBehaviour
{
 public void btnVib () {
        Handheld.Vibrate ();
	    Debug.Log("ide");
        }
}
