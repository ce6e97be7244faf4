/*
 * Each frame after updates, reads the car controller's engine heat; above 110 it stops the engine
 * and shows the smoke, which stays until heat falls below 90.
 */
using UnityEngine;

/// <summary>
/// Handles the smoke in function of the temperature of the engine.
/// </summary>
public class OverheatSmoke : MonoBehaviour
{
    #region Variables
    public GameObject overheatSmoke;

    /// <summary>
    /// Set above 110 and cleared below 90, so smoke stays on through the 90 to 110 gap.
    /// </summary>
    private bool overheating;
    private float heat;
    private RCC_CarControllerV3 rcc;
    #endregion

    void Start()
    {
        rcc = gameObject.GetComponent<RCC_CarControllerV3>();
    }

    void LateUpdate()
    {
        heat = rcc.engineHeat;
        if (heat > 110)
        {
            rcc.KillEngine();
            overheatSmoke.SetActive(true);
            overheating = true;
        }
        else if (overheating && heat < 90)
        {
            overheating = false;
            overheatSmoke.SetActive(false);
        }
    }
}
