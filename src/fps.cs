/*
 * Caps the frame rate at 60 by disabling vertical sync first.
 */
using UnityEngine;

public class fps : MonoBehaviour
{
    void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

}
