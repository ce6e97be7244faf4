/*
 * Places the player's car in the scene and rebuilds it in place on request. Awake records the
 * active scene and calls Spawn, which picks a prefab from Cars by a stored choice and creates it
 * at SpawnPoint. Fix swaps the live car for a fresh copy of its prefab at the same pose. The
 * FixCamera coroutine then re-enables the RCC_Camera on cam, and FixedCar tells it that a swap
 * happened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class FixSpawn : MonoBehaviour
{
    private GameObject Player;
    public GameObject SpawnPoint;
    private string CarName = string.Empty;
    respawn resp = new respawn();
    public GameObject[] Cars;
    public GameObject cam;
    RCC_Camera carcamera;

    private bool FixedCar;
    private Vector3 Pos;
    private Quaternion Rot;
    private Scene ActiveScene;
    void Awake()
    {

        ActiveScene = SceneManager.GetActiveScene();
        Spawn();
    }

    public void Fix()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Moves up to the root so the whole car, not a tagged child, is recorded and destroyed.
        Player = Player.transform.root.gameObject;
        Rot = Player.transform.rotation;
        Pos = Player.transform.position;
        for (int i = 0; i < Cars.Length; i++)
        {

            // Instantiate names copies with a "(Clone)" suffix, so both the prefab name and a
            // spawned copy's name must match.
            if (Player.name == Cars[i].name || Player.name == (Cars[i].name + "(Clone)"))
            {
                // Detaches the camera first so that destroying the car does not destroy the camera
                // with it.
                if (cam.transform.parent != null)
                {
                    cam.transform.SetParent(null);
                }

                Destroy(Player);
                Player = Cars[i];
                Instantiate(Player, Pos, Rot);
                FixedCar = true;
            }
        }
        StartCoroutine(FixCamera());
    }


    public void Spawn()
    {
        Pos = SpawnPoint.transform.position;
        Rot = SpawnPoint.transform.rotation;
        for (int i = 0; i < Cars.Length; i++)
        {
            // Example: choice "Truck" in scene "Desert" gives "Truck_Desert", which must equal a
            // prefab name exactly; the loop never breaks, so the last match wins.
            CarName = PlayerPrefs.GetString("SpawnAuto") + "_" + ActiveScene.name;

            if (CarName == Cars[i].name)
            {
                Player = Cars[i];
            }
        }
        // With no match, Player keeps its previous value; on the first spawn that is the first car.
        if (Player == null)
        {
            Player = Cars[0];
        }
        Instantiate(Player, Pos, Rot);
    }

    IEnumerator FixCamera()
    {
        if (FixedCar)
        {
            FixedCar = false;
            // Waits briefly so the camera is enabled only after the new car exists in the scene.
            yield return new WaitForSeconds(0.01f);
            carcamera = cam.GetComponent<RCC_Camera>();
            carcamera.enabled = true;
        }
    }

}
