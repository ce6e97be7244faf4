/*
 * Shows one car from CarArray at ShowCar's position, steps through the array with wrap-around, and
 * saves the chosen car's name under "SpawnAuto" in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class VyberAuto : MonoBehaviour {
    public GameObject ShowCar;
	public GameObject [] CarArray;
    private int IndexAut = 0;

    void Start (){
    Instantiate(CarArray[IndexAut], ShowCar.transform.position, ShowCar.transform.rotation);
    }
   public void ChooseCar()
{
	PlayerPrefs.SetString("SpawnAuto", CarArray[IndexAut].name);
}
    public void Dolava(){
IndexAut--;
if( IndexAut < 0){
IndexAut = CarArray.Length - 1;
}
ShowCars ();
    }

    public void Doprava(){
IndexAut++;
if( IndexAut > CarArray.Length - 1){
IndexAut = 0;
}
ShowCars ();
    }

 void ShowCars(){
// Removes the car being shown, found by its Player tag, before spawning the next.
Destroy (GameObject.FindGameObjectWithTag("Player"));
Instantiate(CarArray[IndexAut], ShowCar.transform.position, ShowCar.transform.rotation);
}  
}
