/*
 * Opens a fixed web page in the system browser when btnOne is called.
 */
using UnityEngine;

public class facebook : MonoBehaviour
{
    public void btnOne()
    {
        Application.OpenURL("https://social.example/StudioPage/?modal=admin_todo_tour");
    }
}
