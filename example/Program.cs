// Does Unity's part for the level scene. It builds the scene's objects as the scene file would,
// with blank art and sound, plays frames and takes the player's input as typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

// Start reads the arguments, loads the scene and builds its objects. Each input line is then one
// command, and the loop stops at end of input or when Do returns false.
LevelScene level = LevelScene.Start(args);
string line;
while ((line = Console.ReadLine()) != null && level.Do(line))
{
}

/// <summary>
/// Builds the level scene's object tree by hand and plays it one command at a time, reporting what
/// the screen shows after each one.
/// </summary>
public class LevelScene
{
    /// <summary>
    /// gamePlay is the GamePlay component on the camera, and Do and Show reach the player's car
    /// through it. When a scene load destroys it, it becomes falsy, and Do takes that as the cue to
    /// rebuild.
    /// </summary>
    public GamePlay gamePlay;
    /// <summary>
    /// The cone sits on the default layer and the wall on the "BG" layer, and the crash command
    /// picks one of the two as what the car hits.
    /// </summary>
    GameObject cone, wall;

    // args: the scene's name, then PlayerPrefs ints as key=value
    public static LevelScene Start(string[] args)
    {
        string scene = "GamePlay";
        foreach (string arg in args)
        {
            // An argument that splits into exactly two parts is a PlayerPrefs int, so "car=1" sets
            // car to 1. Anything else, including "a=b=c", is taken as the scene name, and the last
            // such argument wins. int.Parse throws if the value is not a number.
            string[] pair = arg.Split('=');
            if (pair.Length == 2)
                PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
            else
                scene = arg;
        }
        Application.LoadLevel(scene);
        LevelScene level = new LevelScene();
        level.Build();
        return level;
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        if (parent)
            obj.transform.SetParent(parent.transform);
        return obj;
    }

    static GameObject Label(GameObject parent, string name, string text)
    {
        GameObject obj = Obj(name, parent);
        obj.AddComponent<Text>().text = text;
        return obj;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    //[SerializeField] fields, as the inspector sets them
    static void Set(object target, string field, object value)
    {
        // Writes a private instance field by reflection. If the name is wrong, GetField returns
        // null and SetValue throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    void Build()
    {
        // Everything under this inactive root is a template: cars, layouts and the coin animation
        // stay inactive until the game clones them, which is why the tests see "Car1(Clone)".
        GameObject assets = Obj("Assets");    //prefabs are not in the scene
        assets.SetActive(false);

        GameObject cam = Obj("Main Camera");
        // GamePlay and its helpers share the camera object, so GetComponent and SendMessage on
        // gamePlay.gameObject reach TrollyManagement, AD, soundControll and Mcontroll.
        gamePlay = cam.AddComponent<GamePlay>();
        cam.AddComponent<TrollyManagement>();
        cam.AddComponent<AD>();
        cam.AddComponent<AudioSource>();
        soundControll sound = cam.AddComponent<soundControll>();
        sound.levelSound = Clip("level music");
        sound.crashSound = Clip("crash");

        GameObject canvas = Obj("Canvas");
        gamePlay.MainCanvas = canvas.AddComponent<Canvas>();
        string[] panels = { "EndPanel", "HUD", "Countdown", "PlayButtons", "Warning", "Tutorial", "MoreLife", "MoreTime", "MiniMapPanel" };
        // GamePlay refers to panels by index, so this order fixes them: ui[0] is the end panel,
        // ui[1] the HUD, and so on up to ui[8], the mini-map panel. Reordering the names changes
        // what every index shows.
        GameObject[] ui = gamePlay.UI = panels.Select(n => Obj(n, canvas)).ToArray();
        string[] states = { "ALL LEVELS COMPLETE", "LEVEL COMPLETE", "LEVEL FAILED", "TIME UP", "PAUSED" };
        // The state labels are created in LevelState's index order, 0 for all levels complete
        // through 4 for paused, so updateLevelState(n) shows the nth name.
        ui[0].AddComponent<LevelState>().states = states.Select(s => Label(ui[0], "State", s)).ToArray();
        Label(ui[0], "score_txt", "");
        Label(ui[0], "HouseAd", "More games").AddComponent<RandomAd>();
        // These four HUD texts are private fields of GamePlay, so they are set by name through
        // Set.
        foreach (string field in new[] { "Coin_txt", "PText", "parking_txt", "Distance_Text" })
            Set(gamePlay, field, Label(ui[1], field, "").GetComponent<Text>());
        gamePlay.healthSlider = Obj("healthSlider", ui[1]);
        gamePlay.healthSlider.AddComponent<Slider>();
        Label(ui[1], "Time", "").AddComponent<timer>();
        Label(ui[2], "Count", "3");
        Label(ui[3], "Buttons", "[Pause] [Reset]");
        Label(ui[4], "Warning", "WARNING");
        // tut[0] is the tilt text and tut[1] the joystick text. The tests see the tilt one with
        // Controller=1 and the joystick one with the default.
        gamePlay.tut = new[] { Label(ui[5], "Tutorial", "Tilt the phone to steer"), Label(ui[5], "Tutorial", "Steer with the joystick") };
        Label(ui[6], "MoreLife", "More life for 100 coins?");
        Label(ui[7], "MoreTime", "More time for 100 coins?");
        gamePlay.MiniMap = Obj("MiniMap", ui[8]);
        gamePlay.miniMap = gamePlay.MiniMap.AddComponent<bl_MiniMap>();
        gamePlay.miniMap.enabled = false;
        gamePlay.miniMapButton = Obj("miniMapButton", ui[8]);
        Label(gamePlay.miniMapButton, "miniMapButton", "-");
        // Mcontroll shows controls[0] for Controller 0 and controls[1] for any other value. Both
        // start hidden.
        GameObject[] controls = cam.AddComponent<Mcontroll>().controls = new[] { Label(ui[3], "Controls", "[joystick]"), Label(ui[3], "Controls", "[tilt]") };
        foreach (GameObject control in controls)
            control.SetActive(false);

        gamePlay.coinAnimation = Obj("CoinAnimation", assets);
        Obj("CoinImage", gamePlay.coinAnimation);
        Label(gamePlay.coinAnimation, "CoinText", "");
        gamePlay.coinAnimation.AddComponent<AudioSource>();
        // Index 0 is the gain clip and index 1 the loss clip, matching delete.coinSound(i).
        gamePlay.coinAnimation.AddComponent<delete>().coinClips = new[] { Clip("coin gained"), Clip("coin lost") };

        // There is one car for each "car" pref from 1 to 4. Car i+1 gets 2000+500*i torque and a
        // top speed of 150+20*i, so Car3 gets 3000 and 190. Its driving components start disabled.
        gamePlay.Players = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject car = gamePlay.Players[i] = Obj("Car" + (i + 1), assets);
            car.AddComponent<Renderer>();
            // Being kinematic, the car is not moved by physics forces. In this scene it changes
            // place only when park or a reset sets its position.
            car.AddComponent<Rigidbody>().isKinematic = true;
            CarController controller = car.AddComponent<CarController>();
            controller.m_FullTorqueOverAllWheels = 2000 + 500 * i;
            controller.m_Topspeed = 150 + 20 * i;
            controller.m_SteerHelper = 0.6f;
            controller.m_ReverseTorque = 150;
            controller.enabled = car.AddComponent<CarAudio>().enabled = car.AddComponent<CarUserControl>().enabled = false;
            CarGameplay carGameplay = car.AddComponent<CarGameplay>();
            // fadeObjectInOut and partical_prefab are private fields of CarGameplay. The particle
            // child starts inactive.
            Set(carGameplay, "fadeObjectInOut", car.AddComponent<FadeObjectInOut>());
            GameObject particles = Obj("Particles", car);
            particles.SetActive(false);
            Set(carGameplay, "partical_prefab", particles);
        }

        //one layout for each of TrollyManagement's, its start point beside it
        gamePlay._EnemyPosition = Obj("StartPoints");
        // Layout i has i+2 parking spots (2, 3, then 4), and start point i is at z = -10*i. So
        // layout 2 has 3 spots and starts at (0, 0, -10), as the reset test expects.
        gamePlay.levelProps = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject start = Obj("Start" + (i + 1), gamePlay._EnemyPosition);
            start.AddComponent<Renderer>();
            start.transform.position = new Vector3(0, 0, -10 * i);
            GameObject layout = gamePlay.levelProps[i] = Obj("Layout" + (i + 1), assets);
            for (int j = 0; j < i + 2; j++)
            {
                GameObject spot = Obj("Spot", Obj("Parking" + (j + 1), layout));
                // The "Task" tag is how park finds a spot. Each spot also needs the collider for
                // the trigger, and the mini-map item that is hidden once the spot is parked.
                spot.tag = "Task";
                spot.transform.position = new Vector3(10 * j + 10, 0, 20 + 10 * i);
                spot.AddComponent<Collider>();
                spot.AddComponent<bl_MiniMapItem>();
            }
        }

        cone = Obj("Cone");
        cone.AddComponent<Collider>();
        wall = Obj("Wall");
        // Only the wall carries the "BG" layer, so "crash SPEED bg" is the only way to hit it.
        wall.layer = LayerMask.NameToLayer("BG");
        wall.AddComponent<Collider>();
        Obj("SceneLoader").AddComponent<bl_SceneLoader>();
        Host.Play(Host.Step);
    }

    // one command of the player; false when the game leaves the level scenes
    public bool Do(string line)
    {
        // Empty parts are dropped. A blank line has no first word, so FirstOrDefault gives null
        // and the help text is printed.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject car = gamePlay.PlayerVehicle;
        switch (word.FirstOrDefault())
        {
            case "wait":
                // Time passes in steps of at most one second. "wait 2.5" plays 1, then 1, then
                // 0.5, printing the screen after the first two; the last step is printed by the
                // Show at the end of Do. A missing number throws.
                for (float left = float.Parse(word[1]); left > 0; left--)
                {
                    Host.Play(Math.Min(left, 1));
                    if (left > 1)
                        Console.WriteLine(Show());
                }
                break;
            case "key":
                // The word must name a KeyCode member, such as "Escape". One step is played so the
                // key press is read.
                Host.PressKey(Enum.Parse<KeyCode>(word[1]));
                Host.Play(Host.Step);
                break;
            case "click":
                // Calls the GamePlay method named by the word through SendMessage. If a third word
                // is given, it is passed as an int argument.
                gamePlay.gameObject.SendMessage(word[1], word.Length > 2 ? int.Parse(word[2]) : null);
                break;
            case "park":
                // Moves the car onto the first "Task" spot found and sends it the trigger. When no
                // spot is left, as in FreeRun, nothing happens.
                GameObject spot = GameObject.FindWithTag("Task");
                if (spot)
                {
                    car.transform.position = spot.transform.position;
                    car.SendMessage("OnTriggerEnter", spot.GetComponent<Collider>());
                }
                break;
            case "crash":
                // Any third word makes the wall the thing hit. The speed becomes the x of the
                // relative velocity.
                car.SendMessage("OnCollisionEnter", new Collision { gameObject = word.Length > 2 ? wall : cone, relativeVelocity = new Vector3(float.Parse(word[1]), 0, 0) });
                break;
            default:
                Console.WriteLine("commands: wait S, key Escape, click NAME [N], park, crash SPEED [bg]");
                break;
        }
        // Once a scene load has destroyed the built objects, only GamePlay and FreeRun are
        // rebuilt. Any other scene makes Do return false, which ends the input loop.
        if (!gamePlay)
        {
            if (Application.loadedLevelName != "GamePlay" && Application.loadedLevelName != "FreeRun")
            {
                Console.WriteLine(Application.loadedLevelName + " is not part of this project");
                return false;
            }
            Build();
        }
        Console.WriteLine(Show());
        return true;
    }

    // the text of every active Text, and where the car is
    public string Show()
    {
        // This throws if GamePlay has no player vehicle, such as before one has been spawned.
        return string.Join(" | ", UnityEngine.Object.FindObjectsOfType(typeof(Text)).Select(t => t.name + ": " + ((Text)t).text)) + " | car at " + gamePlay.PlayerVehicle.transform.position;
    }
}
