using UnityEngine;

/// <summary>
/// Class that is used for setting up the transparency of the car in function of its current speed.
/// </summary>
public class MaterialAlpha : MonoBehaviour
{
    /// <summary>
    /// Current material of the car.
    /// </summary>
    #region Variables
    public Material material;

    private GameObject Player;
    private Color color;
    #endregion

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        color = material.color;
        // Alpha is the dirt amount: the car starts fully clean at 0.
        color.a = 0;
        material.color = color;
    }

    void Update()
    {
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
            // Reapplies the stored alpha while no object tagged "Player" is found.
            material.color = color;
        }
        else if (Player.GetComponent<Rigidbody>().velocity.magnitude > 10){
            // Dirt grows per frame with speed: at 20 m/s it adds 1 - 20000/20020, about 0.001.
            color.a += 1 - 20000 / (20000 + Player.GetComponent<Rigidbody>().velocity.magnitude);
            if (color.a >= 1)
            {
                color.a = 1;
            }
            material.color = color;
        }
    }

    private void OnTriggerStay(Collider coll)
    {
        if (coll.name == "Cleaner")
        {
            // Runs once per physics step, so staying under the "Cleaner" takes 10 seconds to go
            // from fully dirty to clean.
            color.a -= Time.fixedDeltaTime / 10;
            if (color.a <= 0)
            {
                color.a = 0;
            }
            material.color = color;
        }
    }
}
