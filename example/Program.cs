// The start: does the engine's part for the game's scripts. It builds each level's objects in code,
// as the engine would load a scene, steps frames and reads commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// These are the fingers now down. Every change copies them into a new Input.touches array, so
    /// scripts see the list as it stood after the last command or frame.
    /// </summary>
    private static readonly List<Touch> fingers = new List<Touch>();

    public static void Main(string[] args)
    {
        // Parsing and printing use the invariant culture, so numbers such as 0.5 are read and
        // printed with a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The first argument picks the starting level, or 0 when there is none. A non-number
        // throws here, outside Run's catch, and ends the program.
        Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        // Dropping empty entries lets words be separated by several spaces.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        // A missing argument, a number that does not parse or an unknown object name throws inside
        // the switch. The catch prints the line with the message, and the next line is read as
        // usual.
        try
        {
            switch (w[0])
            {
            case "frames":
                Frames(int.Parse(w[1]));
                break;
            case "touch":
                Touch(int.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]));
                break;
            case "lift":
                Lift(int.Parse(w[1]));
                break;
            case "move":
                // This sets the world position, and children move by the same offset. Moving Truck
                // carries its colliders, sensors and hook, but not the wheel meshes, which have no
                // parent.
                Named(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                break;
            case "velocity":
                // On an object without a Rigidbody, GetComponent gives null and the assignment
                // throws into the catch.
                Named(w[1]).GetComponent<Rigidbody>().velocity = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                break;
            case "rpm":
                foreach (GameObject o in GameObject.scene)
                {
                    if (o.GetComponent<WheelCollider>())
                        o.GetComponent<WheelCollider>().rpm = float.Parse(w[1]);
                }
                break;
            case "hit":
                Hit(w[1], w[2]);
                break;
            case "click":
                Click(w[1]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(line + ": " + e.Message);
        }
    }

    /// <summary>
    /// Loads a level as the engine loads a scene: its objects first, then Awake and Start on every
    /// script. PlayerPrefs carry over.
    /// </summary>
    public static void Load(int level)
    {
        // This resets what a scene load would: a 1280 by 720 screen and 0.02 s frames. It sets
        // three levels, matching Build's layouts for 0, 1 and any other number, and leaves no
        // level waiting to load.
        Screen.width = 1280;
        Screen.height = 720;
        Time.deltaTime = 0.02f;
        Application.levelCount = 3;
        Application.loadedLevel = level;
        Application.levelToLoad = -1;
        // This drops every object of the previous level, and no finger stays down across a load.
        GameObject.scene.Clear();
        GUI.drawn.Clear();
        fingers.Clear();
        Input.touches = fingers.ToArray();
        // All objects exist before the first Awake, and every active object gets Awake before any
        // gets Start, so scripts can look each other up.
        Build(level);
        Send("Awake");
        Send("Start");
        Console.WriteLine("level " + level + " loaded");
    }

    /// <summary>
    /// One frame of 0.02 s: FixedUpdate, Update, then one OnGUI pass; then the touches age.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // A LoadLevel asked for by the last frame or command takes effect here, before any
            // script of the old scene runs again.
            LoadAskedLevel();
            Send("FixedUpdate");
            Send("Update");
            // Emptying the record just before OnGUI means that afterwards it holds only the last
            // frame's drawing.
            GUI.drawn.Clear();
            Send("OnGUI");
            // Touches age after the scripts have run. An Ended touch is seen for one frame and
            // then removed, and a Began or Moved one turns Stationary. For example, touch followed
            // by frames 2 shows Began in the first frame and Stationary in the second.
            fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int f = 0; f < fingers.Count; f++)
                fingers[f] = new Touch { fingerId = fingers[f].fingerId, position = fingers[f].position, phase = TouchPhase.Stationary };
            Input.touches = fingers.ToArray();
        }
    }

    /// <summary>
    /// A new finger begins at x, y (pixels from the bottom left); a known one moves there.
    /// </summary>
    public static void Touch(int finger, float x, float y)
    {
        // -1 means the finger is new, so it gets a Began touch. Otherwise the finger's entry is
        // replaced in place by a Moved one.
        int i = fingers.FindIndex(t => t.fingerId == finger);
        Touch touch = new Touch { fingerId = finger, position = new Vector2(x, y), phase = i < 0 ? TouchPhase.Began : TouchPhase.Moved };
        if (i < 0)
            fingers.Add(touch);
        else
            fingers[i] = touch;
        Input.touches = fingers.ToArray();
    }

    public static void Lift(int finger)
    {
        int i = fingers.FindIndex(t => t.fingerId == finger);
        if (i < 0)
            throw new ArgumentException("finger " + finger + " is not down");
        // The touch keeps its last position and stays listed until one frame has seen it as Ended.
        fingers[i] = new Touch { fingerId = finger, position = fingers[i].position, phase = TouchPhase.Ended };
        Input.touches = fingers.ToArray();
    }

    public static void Hit(string name, string other)
    {
        // Both names are looked up first, so an unknown name throws before any message is sent.
        // Only the first object's scripts get OnCollisionEnter.
        Named(name).SendMessage("OnCollisionEnter", new Collision { gameObject = Named(other) });
    }

    /// <summary>
    /// The crash menu's Restart button and the next-level menu's Next button.
    /// </summary>
    public static void Click(string button)
    {
        // GameObject.Find skips inactive objects, so an inactive or missing Game object makes this
        // line throw.
        game gameScript = GameObject.Find("Game").GetComponent<game>();
        // A button acts only while its menu object is active. Otherwise the click just prints that
        // no such button is shown.
        if (button == "restart" && gameScript.nguiMenuCrashed.activeSelf)
            gameScript.RestartLevel();
        else if (button == "next" && gameScript.nguiMenuNextLevel.activeSelf)
            gameScript.LoadNewLevel();
        else
            Console.WriteLine("no " + button + " button is shown");
        // Loading the asked level at once lets the next command see it without stepping a frame.
        LoadAskedLevel();
    }

    public static void Show()
    {
        Car car = GameObject.Find("Truck").GetComponent<Car>();
        game gameScript = GameObject.Find("Game").GetComponent<game>();
        GoogleMobileAdsDemoScript ads = GameObject.Find("ADLoader").GetComponent<GoogleMobileAdsDemoScript>();
        WheelCollider[] wheels = { car.frontLeft, car.frontRight, car.backLeft, car.backRight };
        Console.WriteLine("level: " + Application.loadedLevel);
        Console.WriteLine("timeLeft: " + gameScript.timeLeft);
        Console.WriteLine("carSpeed: " + car.carSpeed);
        Console.WriteLine("motorTorque (FL FR BL BR): " + string.Join(" ", Array.ConvertAll(wheels, c => c.motorTorque)));
        Console.WriteLine("brakeTorque (FL FR BL BR): " + string.Join(" ", Array.ConvertAll(wheels, c => c.brakeTorque)));
        Console.WriteLine("steerAngle (FL FR): " + car.frontLeft.steerAngle + " " + car.frontRight.steerAngle);
        Console.WriteLine("wheel EgimiAl: " + car.direksiyon.EgimiAl());
        Console.WriteLine("crashed: " + car.crashed + ", lostObj: " + car.lostObj + ", outOfTime: " + car.outOfTime + ", clear: " + car.clear);
        Console.WriteLine("carParked: " + gameScript.carParked + ", trailerParked: " + gameScript.trailerParked + ", connected: " + gameScript.connected);
        GameObject guide = GameObject.Find("Guide");
        // The Guide exists only on levels 1 and above.
        if (guide)
            Console.WriteLine("guide: " + guide.transform.position + ", kinematic: " + guide.GetComponent<Rigidbody>().isKinematic + ", parent: " + (guide.transform.parent ? guide.transform.parent.gameObject.name : "none"));
        foreach (GameObject o in GameObject.scene)
        {
            if (o.GetComponent<Wheel>())
                Console.WriteLine(o.name + ": " + o.transform.position + ", rotation " + o.transform.rotation);
        }
        Console.WriteLine("Crashed Menu shown: " + gameScript.nguiMenuCrashed.activeSelf + ", Next Level Menu shown: " + gameScript.nguiMenuNextLevel.activeSelf);
        Console.WriteLine("banner shown: " + ads.bannerShown + ", interstitials shown: " + ads.interstitialsShown);
        Console.WriteLine("PlayerPrefs Level: " + PlayerPrefs.GetInt("Level"));
        Console.WriteLine("Connect Pad texture: " + GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture?.name);
        foreach (string drawn in GUI.drawn)
            Console.WriteLine("drawn: " + drawn);
    }

    private static void LoadAskedLevel()
    {
        if (Application.levelToLoad >= 0)
            Load(Application.levelToLoad);
    }

    private static void Send(string message)
    {
        // Iterating a copy lets scripts create objects during a message. Objects made then get
        // this message only on the next call.
        foreach (GameObject o in GameObject.scene.ToArray())
        {
            if (o.activeSelf)
                o.SendMessage(message);
        }
    }

    private static GameObject Named(string name)
    {
        // Unlike GameObject.Find, this also finds inactive objects. With duplicate names, such as
        // the truck sensors, it gives the first one built.
        GameObject o = GameObject.scene.Find(g => g.name == name);
        if (o == null)
            throw new ArgumentException("no object named " + name + " in the scene");
        return o;
    }

    /// <summary>
    /// The level's objects with the values a designer would set in the inspector.
    /// </summary>
    private static void Build(int level)
    {
        game gameScript = Make("Game", "game", null, 0, 0, 0).AddComponent<game>();
        gameScript.timeLeft = 120;
        gameScript.timerDelay = 2;
        gameScript.skin = new GUISkin();
        gameScript.connectedTex = new Texture2D("connected");
        gameScript.disConnectedTex = new Texture2D("disconnected");
        gameScript.nguiMenuCrashed = new GameObject("Crashed Menu");
        gameScript.nguiMenuCrashed.SetActive(false);
        gameScript.nguiMenuNextLevel = new GameObject("Next Level Menu");
        gameScript.nguiMenuNextLevel.SetActive(false);
        new GameObject("ADLoader").AddComponent<GoogleMobileAdsDemoScript>();
        new GameObject("Direksiyon").AddComponent<Direksiyon>().direksiyonTexture = new Texture2D("steering wheel");
        // Each pad is a 125-pixel square from its x, y corner. The gas pad covers x 1130 to 1255
        // and y 25 to 150.
        Pad("Gas Pad", 1130, 25);
        Pad("Brake Pad", 990, 25);
        Pad("Connect Pad", 1130, 170);

        GameObject truck = Make("Truck", "car", null, 0, 0, 0);
        truck.AddComponent<Rigidbody>();
        Car car = truck.AddComponent<Car>();
        car.maxAngle = 30;
        car.maxTorque = 5000;
        car.brakeTorque = 300;
        car.frontLeft = MakeWheel(truck, "FL", -1, 2);
        car.frontRight = MakeWheel(truck, "FR", 1, 2);
        car.backLeft = MakeWheel(truck, "BL", -1, -2);
        car.backRight = MakeWheel(truck, "BR", 1, -2);
        Make("Truck Sensor", "carsensor", truck, -1.2f, 0.5f, 3);
        Make("Truck Sensor", "carsensor", truck, 1.2f, 0.5f, 3);
        Make("Truck Sensor", "carsensor", truck, -1.2f, 0.5f, -3);
        Make("Truck Sensor", "carsensor", truck, 1.2f, 0.5f, -3);
        Make("Hook", "hook", truck, 0, 0.5f, -3.5f);

        Make("Ground", null, null, 0, 0, 0);
        Make("Cone", "cone", null, 5, 0, 10);
        Make("Wall", "wall", null, -8, 0, 0);
        Make("Garage", "garadge", null, 0, 0, 40);

        // The truck zone spans x -2 to 2, y -1 to 3 and z 26 to 34. Moving Truck to 0 0 30 puts
        // its sensors at x ±1.2 and z 27 and 33, all inside.
        GameObject parking = Zone("Parking", 0, 30, 8);
        // Level 0 returns here without a trailer, guide or crate.
        if (level == 0)
        {
            parking.AddComponent<CarParkingSpot>();
            return;
        }
        GameObject trailer = Make("Trailer", "trailer", null, 0, 0, -10);
        trailer.AddComponent<Rigidbody>();
        trailer.AddComponent<Trailer>();
        Make("Trailer Sensor", "sensor", trailer, -1.2f, 0.5f, -6);
        Make("Trailer Sensor", "sensor", trailer, 1.2f, 0.5f, -6);
        Make("Trailer Sensor", "sensor", trailer, 0, 0.5f, -10);
        Make("Trailer Sensor", "sensor", trailer, -1.2f, 0.5f, -14);
        Make("Trailer Sensor", "sensor", trailer, 1.2f, 0.5f, -14);
        // The guide starts at z -4.5, one unit behind the hook at -3.5.
        GameObject guide = Make("Guide", "guide", trailer, 0, 0.5f, -4.5f);
        guide.AddComponent<Rigidbody>();
        guide.AddComponent<Guide>().connectSpeed = 2;
        GameObject crate = Make("Crate", "crate", trailer, 0, 1.5f, -10);
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<Cargo>();
        // The trailer zone spans x 8 to 12 and z -15 to -5. Moving Trailer to 10 0 -10 puts its
        // five sensors at x 8.8 to 11.2 and z -14 to -6, all inside.
        GameObject trailerParking = Zone("Trailer Parking", 10, -10, 10);
        if (level == 1)
        {
            parking.AddComponent<CarParkingSpot>();
            trailerParking.AddComponent<parkingspot>();
        }
        else
        {
            // Every level past 1 puts a Garage on both zones.
            parking.AddComponent<Garage>().parkCar = true;
            trailerParking.AddComponent<Garage>().parkTrailer = true;
        }
    }

    private static GameObject Make(string name, string tag, GameObject parent, float x, float y, float z)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, z);
        // The parent is set after the position, so the child keeps this world position and moves
        // only with later moves of the parent.
        if (parent)
            o.transform.parent = parent.transform;
        return o;
    }

    private static void Pad(string name, float x, float y)
    {
        GameObject pad = Make(name, null, null, 0, 0, 0);
        pad.AddComponent<Joystick>();
        pad.AddComponent<GUITexture>().pixelInset = new Rect(x, y, 125, 125);
    }

    private static WheelCollider MakeWheel(GameObject truck, string name, float x, float z)
    {
        WheelCollider wheel = Make(name, null, truck, x, 0.5f, z).AddComponent<WheelCollider>();
        wheel.radius = 0.4f;
        wheel.suspensionDistance = 0.2f;
        // The mesh has no parent and sits 0.1 below its collider, so moving the truck does not
        // move it directly. Its Wheel script is handed the collider.
        Make(name + " Wheel", null, null, x, 0.4f, z).AddComponent<Wheel>().wCollider = wheel;
        return wheel;
    }

    // A zone 4 wide along x, length long along z and 4 high, centred at x, 1, z.
    private static GameObject Zone(string name, float x, float z, float length)
    {
        GameObject zone = Make(name, null, null, x, 1, z);
        // Bounds is stored as a plain value, so moving the zone object later leaves the zone where
        // it was built.
        zone.AddComponent<Collider>().bounds = new Bounds(new Vector3(x, 1, z), new Vector3(4, 4, length));
        return zone;
    }
}
