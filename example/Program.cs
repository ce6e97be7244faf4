// The start: builds in code the objects that the game's two scenes would hold, runs frames on the
// engine stand-in and feeds the player's input, trigger events and button presses.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Car names for both scenes, in the order the car choice steps through; Level1 appends _Level1 to
// each.
string[] names = { "Jeep", "Truck", "Bus" };
// The constructor already adds the object to the scene list; a child of an inactive parent is
// hidden from FindGameObjectWithTag, which needs activeInHierarchy.
GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
{
    var g = new GameObject(name) { tag = tag, activeSelf = active };
    if (parent != null) g.transform.parent = parent.transform;
    return g;
}
// Starting at 0.001 keeps float drift from adding a frame: Run(0.04f) runs frames at t = 0.001 and
// 0.021, two in all.
void Run(float seconds) { for (float t = 0.001f; t < seconds; t += 0.02f) MonoBehaviour.Frame(0.02f); }
void Say(string line) => Console.WriteLine(line);
// The prefabs lie under the inactive holder, so this finds the clone on show, and throws when no
// Player object is active.
string Shown() => GameObject.FindGameObjectWithTag("Player").name;

SceneManager.LoadScene("CarChoice");
Make("fps").AddComponent<fps>();
var holder = Make("prefabs", active: false);
var choice = Make("choice").AddComponent<VyberAuto>();
choice.ShowCar = Make("ShowCar");
choice.CarArray = Array.ConvertAll(names, n => Make(n, holder, "Player"));
// The first frame runs Awake and Start of fps and VyberAuto: the frame-rate caps get set and a
// clone of Jeep goes on show.
MonoBehaviour.Frame(0.02f);
Say($"fps: vSyncCount {QualitySettings.vSyncCount}, targetFrameRate {Application.targetFrameRate}");
Say("car choice shows " + Shown());
choice.Doprava();
Say("Doprava: " + Shown());
choice.Doprava();
Say("Doprava: " + Shown());
choice.Dolava();
Say("Dolava: " + Shown());
// Jeep, Truck, Bus and back gives Truck, the name ChooseCar saves.
choice.ChooseCar();
Say("ChooseCar saved SpawnAuto = " + PlayerPrefs.GetString("SpawnAuto"));

// LoadScene empties the object list, but PlayerPrefs keeps SpawnAuto for the spawner.
SceneManager.LoadScene("Level1");
holder = Make("prefabs", active: false);
GameObject Car(string name)
{
    var car = Make(name, holder, "Player");
    car.AddComponent<Rigidbody>().mass = 1000;
    var rcc = car.AddComponent<RCC_CarControllerV3>();
    rcc.FrontLeftWheelCollider = Make("FL", car);
    rcc.FrontRightWheelCollider = Make("FR", car);
    car.AddComponent<MaterialAlpha>().material = new Material();
    car.AddComponent<OverheatSmoke>().overheatSmoke = Make("engine smoke", car, active: false);
    var w = car.AddComponent<wheelie>();
    w.wheeliePanel = Make("panel", car, active: false);
    w.Red = Make("Red", w.wheeliePanel).AddComponent<Image>();
    w.Green = Make("Green", w.wheeliePanel, active: false);
    var hood = Make("hood", car, "Hood");
    hood.AddComponent<HingeJoint>().axis = new Vector3(1, 0, 0);
    var part = hood.AddComponent<otvaranie>();
    (part.Otvorenie, part.Dymenie, part.Odpadnutie) = (2, 3, 4);
    part.DymKapota = Make("hood smoke", hood);
    Make("WashMe", car, "WashMe").AddComponent<Collider>();
    return car;
}
var spawner = Make("spawner").AddComponent<FixSpawn>();
spawner.SpawnPoint = Make("SpawnPoint");
spawner.SpawnPoint.transform.position = new Vector3(10, 0, 5);
spawner.Cars = Array.ConvertAll(names, n => Car(n + "_Level1"));
spawner.cam = Make("cam");
var camera = spawner.cam.AddComponent<RCC_Camera>();
var wash = Make("car wash").AddComponent<playanimtrigger>();
// Each public Animator or MeshRenderer field gets a component on its own object named after the
// field, so Lights can read anim, Stop and Green.
foreach (var f in typeof(playanimtrigger).GetFields())
    if (f.FieldType == typeof(Animator)) f.SetValue(wash, Make(f.Name).AddComponent<Animator>());
    else if (f.FieldType == typeof(MeshRenderer)) f.SetValue(wash, Make(f.Name).AddComponent<MeshRenderer>());
var cleaner = Make("Cleaner").AddComponent<Collider>();
var facebookButton = Make("facebook").AddComponent<facebook>();
var vibrateButton = Make("vibrate").AddComponent<vibrate>();
// Two frames: a clone made during a frame is not in that frame's script list, so its Awake and
// Start wait for the next.
Run(0.04f);
var car = GameObject.FindGameObjectWithTag("Player");
// The camera now sits under the wreck that Fix removes, so the last lines show whether Fix keeps
// it.
spawner.cam.transform.SetParent(car.transform);
var rcc = car.GetComponent<RCC_CarControllerV3>();
var body = car.GetComponent<Rigidbody>();
var dirt = car.GetComponent<MaterialAlpha>().material;
var bar = car.GetComponent<wheelie>();
string Lights() => $"brushes {wash.anim.enabled}, stop lights {wash.Stop.enabled}, green lights {wash.Green.enabled}";
Say($"spawned {car.name} at {car.transform.position}; the camera rides on it");

body.velocity = new Vector3(30, 0, 0);
Run(5);
Say($"drove at 30 m/s for 5 s: dirt {dirt.color.a:0.000}");
body.velocity = new Vector3(0, 0, 0);
Say("car wash idle: " + Lights());
var washMe = GameObject.FindGameObjectWithTag("WashMe").GetComponent<Collider>();
wash.gameObject.SendMessage("OnTriggerStay", washMe);
Say("WashMe stays in the wash: " + Lights());
// At 0.02 s frames one Cleaner stay takes 0.002 off the dirt alpha, so 100 stays take off up to
// 0.2.
for (int i = 0; i < 100; i++) car.SendMessage("OnTriggerStay", cleaner);
Say($"2 s under the Cleaner: dirt {dirt.color.a:0.000}");
wash.gameObject.SendMessage("OnTriggerExit", washMe);
Say("out of the wash: " + Lights());

// 115 kills the engine and starts the smoke, 100 keeps it smoking, and only 80 stops it.
foreach (var heat in new[] { 115f, 100f, 80f })
{
    rcc.engineHeat = heat;
    MonoBehaviour.Frame(0.02f);
    Say($"engine heat {heat}: smoke {car.GetComponent<OverheatSmoke>().overheatSmoke.activeSelf}, engine running {rcc.engineRunning}");
}

// Gas with handbrake charges the wheelie bar by 0.5 per second, so 2.1 s fills it.
rcc.gasInput = rcc.handbrakeInput = 1;
Run(2.1f);
Say($"gas and handbrake held 2 s: bar {bar.Red.fillAmount}, panel {bar.wheeliePanel.activeSelf}, Green {bar.Green.activeSelf}");
rcc.handbrakeInput = 0;
Run(0.3f);
rcc.gasInput = 0;
Say($"handbrake released with gas: front lifted, velocity {body.velocity}");

var hood = GameObject.FindGameObjectWithTag("Hood");
var wall = Make("wall").AddComponent<Collider>();
for (int hit = 1; hit <= 4; hit++)
{
    hood.SendMessage("OnTriggerEnter", wall);
    Say($"hood hit {hit}: hinge {(bool)hood.GetComponent<HingeJoint>()}, smoke {hood.GetComponent<otvaranie>().DymKapota.activeSelf}, on the car {hood.transform.parent != null}");
}
Run(10);
Say($"10 s later the fallen hood has a Rigidbody: {(bool)hood.GetComponent<Rigidbody>()}");

camera.enabled = false;
spawner.Fix();
var fresh = GameObject.FindGameObjectWithTag("Player");
Say($"Fix: wreck gone {car == null}, fresh {fresh.name} at {fresh.transform.position}, camera on {camera.enabled}");
MonoBehaviour.Frame(0.02f);
Say($"after FixCamera: camera on {camera.enabled}");

facebookButton.btnOne();
vibrateButton.btnVib();
