/*
 * While an object named WashMe stays in the trigger, runs the five animators and shows the stop
 * lights instead of the green ones; at start and on exit this reverts.
 */
using UnityEngine;

public class playanimtrigger : MonoBehaviour {
  
public Animator anim;
public Animator anim1;
public Animator anim2;
public Animator anim3;
public Animator anim4;
public MeshRenderer Stop;
public MeshRenderer Stop1;
public MeshRenderer Green;
public MeshRenderer Green1;

void Start () {
enableanim(false);
}

void OnTriggerStay(Collider coll) {
	
if (coll.name == "WashMe") {

	enableanim(true);

}
}
void OnTriggerExit(Collider coll) {
	
if (coll.name == "WashMe") {

		enableanim(false);
	}
}

private void enableanim(bool status)
{

	anim.enabled = status;
	anim1.enabled = status;
	anim2.enabled = status;
	anim3.enabled = status;
	anim4.enabled = status;
	Stop.enabled = status;
	Stop1.enabled = status;
	// Green lights are always set opposite to the stop lights.
	Green.enabled=!status;
	Green1.enabled=!status;
}
}
