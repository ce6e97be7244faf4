using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Is used for doing a wheelie after the player holds gas and handbrake for 2 seconds while standing still.
/// </summary>
public class wheelie : MonoBehaviour
{
    #region Variables
        private float prevforce;
        public float force = 30000f;
        public float secondforce = 19000f;

        private float wheelieTime;
        private float handbrakeTime;
        private RCC_CarControllerV3 rcc;
        private bool wheelieActive;
        public GameObject wheeliePanel;
        public Image Red;
        public GameObject Green;
    #endregion

    void Start()
    {
        rcc = gameObject.GetComponent<RCC_CarControllerV3>();
        // Saved so every wheelie starts again with the full first push.
        prevforce = force;
    }

    void Update()
    {
        // Charging needs gas and handbrake nearly fully pressed while the car is almost still. The
        // wheelie is armed after 2 seconds.
        if (rcc.gasInput > 0.8f && rcc.handbrakeInput > 0.8f && rcc.speed <= 1)
        {
            handbrakeTime += Time.deltaTime;
            WheeliePanel();
            if (handbrakeTime >= 2)
            {
                wheelieActive = true;
            }
        }
        else if (wheelieActive)
        {
            handbrakeTime = 0;
            wheelieActive = false;
            HandBrakeRelease();
        }
        else if (rcc.speed == 0)
        {
            wheelieActive = false;
        }
        else
        {
            // When not charging while moving, the bar drains at the same rate it filled.
            handbrakeTime -= Time.deltaTime;
            WheeliePanel();
        }
    }

    /// <summary>
    /// Handles the wheelie bar.
    /// </summary>
    private void WheeliePanel ()
    {
        if (wheeliePanel.activeSelf == false && handbrakeTime > 0.1f)
        {
            wheeliePanel.SetActive(true);
        }
        // Clamps the charge to 0 to 2 seconds so the fill stays in 0 to 1. For example, 1 second
        // gives 0.5.
        if (handbrakeTime >= 2f)
        {
            handbrakeTime = 2f;
        }
        else if (handbrakeTime <= 0)
        {
            handbrakeTime = 0;
        }
        Red.fillAmount = handbrakeTime / 2;
        if (Red.fillAmount == 0)
        {
            Red.enabled = true;
            Green.SetActive(false);
            wheeliePanel.SetActive(false);
        }
        if (Red.fillAmount == 1)
        {
            Red.enabled = false;
            Green.SetActive(true);
        }
    }

    /// <summary>
    /// Starts the wheelie when the handbrake is released with the gas still held.
    /// </summary>
    private void HandBrakeRelease()
    {
        // Launches only if the gas is still held. Otherwise any running wheelie is stopped.
        if (rcc.gasInput > 0.8f)
        {
            handbrakeTime = 0;
            WheeliePanel();
            // A new wheelie replaces a running one.
            StopAllCoroutines();
            StartCoroutine(Wheelie());
        }
        else
        {
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Handles the actual wheelie.
    /// </summary>
    private IEnumerator Wheelie()
    {
        // A wheelie cut short leaves the second force and a used timer, so both start afresh.
        force = prevforce;
        wheelieTime = 0;
        // Checks every 0.1 seconds for about 4 seconds and pushes up at both front wheels only
        // while the gas is held.
        while (wheelieTime <= 4)
        {
            yield return new WaitForSeconds(0.1f);
            if (rcc.gasInput > 0.8f)
            {
                rcc.rigid.AddForceAtPosition(rcc.FrontLeftWheelCollider.transform.up * force, rcc.FrontLeftWheelCollider.transform.position);
                rcc.rigid.AddForceAtPosition(rcc.FrontRightWheelCollider.transform.up * force, rcc.FrontRightWheelCollider.transform.position);
                // Only the first push uses force; later pushes use secondforce.
                force = secondforce;
                Handheld.Vibrate();
            }
            wheelieTime += 0.1f;
        }
        wheelieTime = 0;
        force = prevforce;
        StopAllCoroutines();
    }
}
