using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag, activeSelf = active };
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// Console.SetOut is never undone, so text printed by later tests also lands in the last
    /// writer.
    /// </summary>
    static StringWriter Capture()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        return output;
    }

    [Fact]
    public void FrameRateCap()
    {
        SceneManager.LoadScene("Menu");
        Make("fps").AddComponent<fps>();
        MonoBehaviour.Frame(0.02f);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void StudioPageButton()
    {
        SceneManager.LoadScene("Level");
        var output = Capture();
        Make("fb").AddComponent<facebook>().btnOne();
        Assert.Contains("https://social.example/StudioPage/", output.ToString());
    }

    [Fact]
    public void VibrateButton()
    {
        SceneManager.LoadScene("Level");
        var output = Capture();
        Make("vib").AddComponent<vibrate>().btnVib();
        // The exact text is the stub's vibrate line, then a second line; carriage returns are
        // removed so the check holds with either newline style.
        Assert.Equal("the device vibrates\nide\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void CarChoiceWrapsBothWaysAndSavesTheCar()
    {
        SceneManager.LoadScene("Menu");
        var holder = Make("prefabs", active: false);
        var choice = Make("choice").AddComponent<VyberAuto>();
        choice.ShowCar = Make("ShowCar");
        choice.ShowCar.transform.position = new Vector3(1, 2, 3);
        choice.CarArray = new[] { Make("Jeep", holder, "Player"), Make("Truck", holder, "Player"), Make("Bus", holder, "Player") };
        MonoBehaviour.Frame(0.02f);
        var shown = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("Jeep(Clone)", shown.name);
        Assert.Equal(3, shown.transform.position.z);
        // From index 0 Dolava wraps to Bus and destroys the shown clone, which then compares equal
        // to null; two Doprava then go Bus, Jeep, Truck, saved without (Clone).
        choice.Dolava();
        Assert.True(shown == null);
        Assert.Equal("Bus(Clone)", GameObject.FindGameObjectWithTag("Player").name);
        choice.Doprava();
        choice.Doprava();
        choice.ChooseCar();
        Assert.Equal("Truck", PlayerPrefs.GetString("SpawnAuto"));
    }

    /// <summary>
    /// SpawnAuto is set before LoadScene because PlayerPrefs outlives it; the camera starts
    /// disabled so a test can see which frame turns it on.
    /// </summary>
    static FixSpawn Level(string saved = "Truck")
    {
        PlayerPrefs.SetString("SpawnAuto", saved);
        SceneManager.LoadScene("Level1");
        var holder = Make("prefabs", active: false);
        var spawn = Make("spawner").AddComponent<FixSpawn>();
        spawn.SpawnPoint = Make("SpawnPoint");
        spawn.SpawnPoint.transform.position = new Vector3(5, 0, 7);
        spawn.Cars = new[] { Make("Jeep_Level1", holder, "Player"), Make("Truck_Level1", holder, "Player") };
        spawn.cam = Make("cam");
        spawn.cam.AddComponent<RCC_Camera>().enabled = false;
        MonoBehaviour.Frame(0.02f);
        return spawn;
    }

    [Fact]
    public void ChosenCarSpawnsAtTheSpawnPoint()
    {
        Level();
        var car = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("Truck_Level1(Clone)", car.name);
        Assert.Equal(7, car.transform.position.z);
        // An unknown saved name falls back to the first car.
        Level("Van");
        Assert.Equal("Jeep_Level1(Clone)", GameObject.FindGameObjectWithTag("Player").name);
    }

    [Fact]
    public void FixReplacesTheWreckAndSwitchesTheCameraOn()
    {
        var spawn = Level();
        var wreck = GameObject.FindGameObjectWithTag("Player");
        spawn.cam.transform.SetParent(wreck.transform);
        wreck.transform.position = new Vector3(40, 0, 9);
        spawn.Fix();
        var car = GameObject.FindGameObjectWithTag("Player");
        // Fix keeps the camera alive and unparented and puts the new car at the wreck's x of 40,
        // not at the spawn point; the camera is switched on only by the following frame.
        Assert.True(wreck == null && spawn.cam && spawn.cam.transform.parent == null);
        Assert.Equal("Truck_Level1(Clone)", car.name);
        Assert.Equal(40, car.transform.position.x);
        Assert.False(spawn.cam.GetComponent<RCC_Camera>().enabled);
        MonoBehaviour.Frame(0.02f);
        Assert.True(spawn.cam.GetComponent<RCC_Camera>().enabled);
    }

    [Fact]
    public void DirtGrowsAboveTenMetersPerSecondAndTheCleanerWashesIt()
    {
        SceneManager.LoadScene("Level");
        var car = Make("car", null, "Player");
        var body = car.AddComponent<Rigidbody>();
        var dirt = car.AddComponent<MaterialAlpha>();
        dirt.material = new Material { color = new Color { a = 0.7f } };
        body.velocity = new Vector3(10, 0, 0);
        MonoBehaviour.Frame(0.02f);
        // One frame at exactly 10 m/s leaves alpha at 0, replacing the 0.7 set above.
        Assert.Equal(0, dirt.material.color.a);
        body.velocity = new Vector3(30, 0, 0);
        MonoBehaviour.Frame(0.02f);
        // One 0.02 s frame at 30 m/s gives 1 - 20000/20030, checked to 5 decimals; the next 1000
        // frames stop at 1.
        Assert.Equal(1 - 20000f / 20030, dirt.material.color.a, 5);
        for (int i = 0; i < 1000; i++) MonoBehaviour.Frame(0.02f);
        Assert.Equal(1, dirt.material.color.a);
        var cleaner = Make("Cleaner").AddComponent<Collider>();
        car.SendMessage("OnTriggerStay", cleaner);
        // One Cleaner stay takes 0.002 off; 500 more would take 1, so alpha stops at 0.
        Assert.Equal(0.998f, dirt.material.color.a, 5);
        for (int i = 0; i < 500; i++) car.SendMessage("OnTriggerStay", cleaner);
        Assert.Equal(0, dirt.material.color.a);
    }

    [Fact]
    public void OverheatKillsTheEngineAndSmokesUntilUnder90()
    {
        SceneManager.LoadScene("Level");
        var car = Make("car");
        var rcc = car.AddComponent<RCC_CarControllerV3>();
        var smoke = car.AddComponent<OverheatSmoke>();
        smoke.overheatSmoke = Make("smoke", car, active: false);
        // Heat 115 starts the smoke, 100 keeps it and 80 ends it; the engine is expected to run
        // only in the first step, before any overheat.
        foreach (var (heat, smoking) in new[] { (100f, false), (115f, true), (100f, true), (80f, false) })
        {
            rcc.engineHeat = heat;
            MonoBehaviour.Frame(0.02f);
            Assert.Equal(smoking, smoke.overheatSmoke.activeSelf);
            Assert.Equal(heat == 100 && !smoking, rcc.engineRunning);
        }
    }

    [Fact]
    public void HitsOpenSmokeAndDropAHingedPart()
    {
        SceneManager.LoadScene("Level");
        var car = Make("car");
        var body = car.AddComponent<Rigidbody>();
        var hood = Make("hood", car);
        hood.AddComponent<HingeJoint>().axis = new Vector3(1, 0, 0);
        var part = hood.AddComponent<otvaranie>();
        (part.Otvorenie, part.Dymenie, part.Odpadnutie) = (2, 3, 4);
        part.DymKapota = Make("smoke", hood);
        var door = Make("door", car);
        door.AddComponent<otvaranie>().Odpadnutie = 1;
        MonoBehaviour.Frame(0.02f);
        // The first frame removes the hinge and the Rigidbody that AddComponent<HingeJoint>
        // brought, and hides the smoke.
        Assert.False(hood.GetComponent<HingeJoint>() || hood.GetComponent<Rigidbody>() || part.DymKapota.activeSelf);
        var wall = Make("wall").AddComponent<Collider>();
        // The Water collider is not counted, so the wall is the hood's first hit; the door stays
        // on after one hit despite Odpadnutie 1.
        hood.SendMessage("OnTriggerEnter", Make("Water").AddComponent<Collider>());
        hood.SendMessage("OnTriggerEnter", wall);
        door.SendMessage("OnTriggerEnter", wall);
        Assert.False(hood.GetComponent<HingeJoint>());
        Assert.True(door.transform.parent == car.transform);
        hood.SendMessage("OnTriggerEnter", wall);
        var hinge = hood.GetComponent<HingeJoint>();
        // Second hit: a hinge with axis x 1, limits on, joined to the car's Rigidbody.
        Assert.True(hinge.axis.x == 1 && hinge.useLimits && hinge.connectedBody == body);
        hood.SendMessage("OnTriggerEnter", wall);
        Assert.True(part.DymKapota.activeSelf);
        hood.SendMessage("OnTriggerEnter", wall);
        Assert.True(!hood.GetComponent<HingeJoint>() && hood.transform.parent == null);
        // The fallen hood keeps its Rigidbody for 9.9 s and has lost it by 10.1 s.
        MonoBehaviour.Frame(9.9f);
        Assert.True(hood.GetComponent<Rigidbody>());
        MonoBehaviour.Frame(0.2f);
        Assert.False(hood.GetComponent<Rigidbody>());
    }

    [Fact]
    public void CarWashRunsOnlyWhileWashMeStays()
    {
        SceneManager.LoadScene("Level");
        var wash = Make("wash");
        var t = wash.AddComponent<playanimtrigger>();
        var lights = typeof(playanimtrigger).GetFields().Where(f => f.FieldType.IsSubclassOf(typeof(Behaviour))).ToArray();
        foreach (var f in lights) f.SetValue(t, f.FieldType == typeof(Animator) ? wash.AddComponent<Animator>() : wash.AddComponent<MeshRenderer>());
        // Fields whose names start with Green are on exactly when the wash is idle, all others
        // exactly when it runs.
        void Running(bool on) => Assert.All(lights, f => Assert.Equal(on, ((Behaviour)f.GetValue(t)).enabled != f.Name.StartsWith("Green")));
        MonoBehaviour.Frame(0.02f);
        Running(false);
        // Only a collider whose object is named WashMe starts the wash; one named car does not.
        wash.SendMessage("OnTriggerStay", Make("car").AddComponent<Collider>());
        Running(false);
        var car = Make("WashMe").AddComponent<Collider>();
        wash.SendMessage("OnTriggerStay", car);
        Running(true);
        wash.SendMessage("OnTriggerExit", car);
        Running(false);
    }

    [Fact]
    public void WheelieChargesLiftsTheFrontWithGasAndDrainsWhileMoving()
    {
        SceneManager.LoadScene("Level");
        var car = Make("car");
        var body = car.AddComponent<Rigidbody>();
        body.mass = 1000;
        var rcc = car.AddComponent<RCC_CarControllerV3>();
        rcc.FrontLeftWheelCollider = Make("FL", car);
        rcc.FrontRightWheelCollider = Make("FR", car);
        var w = car.AddComponent<wheelie>();
        w.wheeliePanel = Make("panel", active: false);
        w.Red = Make("Red", w.wheeliePanel).AddComponent<Image>();
        w.Green = Make("Green", w.wheeliePanel, active: false);
        void Drive(float gas, float handbrake, float seconds)
        {
            (rcc.gasInput, rcc.handbrakeInput) = (gas, handbrake);
            // Frames of 0.1 s; the 0.01 margin keeps float error from adding one, so 1 s is ten
            // frames.
            for (float s = 0; s < seconds - 0.01f; s += 0.1f) MonoBehaviour.Frame(0.1f);
        }
        Drive(1, 1, 1);
        Assert.True(w.wheeliePanel.activeSelf && !w.Green.activeSelf);
        // Gas with handbrake charges 0.5 per second; at 5 m/s with no input it drains at the same
        // rate, 0.25 in 0.5 s.
        Assert.Equal(0.5f, w.Red.fillAmount, 4);
        body.velocity = new Vector3(5, 0, 0);
        Drive(0, 0, 0.5f);
        Assert.Equal(0.25f, w.Red.fillAmount, 4);
        body.velocity = new Vector3(0, 0, 0);
        Drive(1, 1, 2);
        Assert.True(w.Green.activeSelf && !w.Red.enabled);
        Drive(0, 0, 1);
        Assert.Equal(0, body.velocity.y);
        Drive(1, 1, 2.2f);
        var output = Capture();
        Drive(1, 0, 0.2f);
        // Releasing the handbrake under gas with a full bar gives 2 × 30000 × 0.02 / 1000 = 1.2
        // m/s upward, matching the stub's force × 0.02 / mass, vibrates and hides the panel.
        Assert.Equal(2 * 30000 * 0.02f / 1000, body.velocity.y, 4);
        Assert.Contains("the device vibrates", output.ToString());
        Assert.False(w.wheeliePanel.activeSelf);
        Drive(0, 0, 0.5f);
        // Nothing more is added and the stub has no gravity, so y stays 1.2.
        Assert.Equal(1.2f, body.velocity.y, 4);
    }
}
