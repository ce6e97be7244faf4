using System.Collections;
using UnityEngine;

/// <summary>
/// Class used for opening, smoking and finally detaching a car part after a number of hits.
/// </summary>
public class otvaranie : MonoBehaviour
{
    #region Variables
    private JointLimits Limits;
    private JointLimits ZeroLimits;
    private Vector3 Axis;

    /// <summary>
    /// integer that represents the number of collisions required for the door to fall off.
    /// </summary>
    public int Odpadnutie;
    /// <summary>
    /// integer that represents the number of collisions before the part is hinged and swings open.
    /// </summary>
    public int Otvorenie;
    public int Dymenie;

    /// <summary>
    /// integer that represents the number of collisions that the gameobject is currently at.
    /// </summary>
    private int Hits;
    /// <summary>
    /// Bool that checks whether the hingejoint has been deactivated.
    /// </summary>
    private bool StartHingeJointDeactivated;

    public GameObject DymKapota;
    #endregion

    void Start()
    {
        // Only parts that start with a HingeJoint take part: the limits and axis are saved and the
        // joint and body removed, so the part stays fixed until hit.
        if (gameObject.GetComponent<HingeJoint>())
        {
            ZeroLimits.max = 0;
            ZeroLimits.min = 0;
            Limits = gameObject.GetComponent<HingeJoint>().limits;
            Axis = gameObject.GetComponent<HingeJoint>().axis;
            Destroy(gameObject.GetComponent<HingeJoint>());
            if (gameObject.GetComponent<Rigidbody>())
            {
                Destroy(gameObject.GetComponent<Rigidbody>());
            }
            StartHingeJointDeactivated = true;
        }
        if (DymKapota != null)
        {
            DymKapota.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        // Water triggers never count. Hits only rise, so the equality checks below fire once each.
        if (coll.name != "Water" && StartHingeJointDeactivated)
        {
            Hits++;
            if (Hits == Otvorenie)
            {
                // Adding a HingeJoint also adds a Rigidbody, and the part swings on the saved axis
                // against the root body.
                gameObject.AddComponent<HingeJoint>();
                gameObject.GetComponent<HingeJoint>().axis = Axis;
                gameObject.GetComponent<HingeJoint>().useLimits = true;
                gameObject.GetComponent<HingeJoint>().limits = Limits;
                gameObject.GetComponent<HingeJoint>().connectedBody = gameObject.transform.root.GetComponent<Rigidbody>();
            }
            if (Hits == Dymenie && DymKapota != null)
            {
                DymKapota.SetActive(true);
            }
            // Expects Odpadnutie above Otvorenie, so the part already has a Rigidbody when it is
            // unparented and falls.
            if (Hits >= Odpadnutie)
            {
                Destroy(gameObject.GetComponent<HingeJoint>());
                gameObject.transform.parent = null;
                // Stops counting, so later hits do nothing.
                StartHingeJointDeactivated = false;
                StartCoroutine(RemoveRigid());
            }
        }
    }

    private IEnumerator RemoveRigid()
    {
        // After 10 seconds the detached part loses its Rigidbody and stays where it lies.
        yield return new WaitForSeconds(10f);
        if (gameObject.GetComponent<Rigidbody>())
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
        }
    }
}
