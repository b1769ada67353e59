// Plays the engine's and the phone app's part: it builds the loader scene and each team's scene,
// starts their scripts and runs their frames, and passes the app's messages to the clock.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Player
{
    private static readonly List<GameObject> scene = new List<GameObject>();
    private static string level;

    // Arguments: the screen's width and height, then the tilt's x and y.
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Screen.width = args.Length > 0 ? int.Parse(args[0]) : 540;
        Screen.height = args.Length > 1 ? int.Parse(args[1]) : 960;
        Input.acceleration = new Vector3(args.Length > 2 ? float.Parse(args[2]) : 0f, args.Length > 3 ? float.Parse(args[3]) : 0f, 0f);
        Time.deltaTime = 1f / 30f;
        Start();
        Play(30);
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            // "Method argument", as the phone app sends its settings to the clock.
            string[] message = line.Split(' ', 2);
            GameObject.Find("GUIDateTime").SendMessage(message[0], message.Length > 1 ? message[1] : null);
            Play(30);
        }
    }

    public static void Start()
    {
        Application.LoadLevel("LoadTeam");
        Build();
    }

    // Builds the level that Application.loadedLevelName names in place of the current scene, then
    // starts its objects.
    public static void Build()
    {
        foreach (GameObject old in scene)
            Object.Destroy(old);
        scene.Clear();
        level = Application.loadedLevelName;
        if (level == "LoadTeam")
        {
            Add("Loader").AddComponent<LoadTeam>();
        }
        else
        {
            Add("Main Camera", 0f, 25f, -10f).AddComponent<Camera>();
            GameObject clock = Add("GUIDateTime", 0.49f, 0.75f, 0f);
            clock.AddComponent<GUIText>();
            clock.AddComponent<DateTime>();
            Add("GUICodePays", 0.49f, 0.584f, 0f).AddComponent<GUIText>().text = level;
            Add("Logo").AddComponent<rotateObject>();
            Add("Banner", 1.4f, 0.05f, 0f).AddComponent<TexteDefilement>();
            Add("Title", 0f, 0.9f, 0f).AddComponent<CenterToScreenTitle>();
        }
        foreach (GameObject o in scene)
            o.SendMessage("Start");
    }

    // One frame: each object's Update, then the level asked for during it, if any, is built.
    public static void Frame()
    {
        foreach (GameObject o in scene)
            o.SendMessage("Update");
        if (Application.loadedLevelName != level)
            Build();
    }

    // Plays the frames, then prints a line of what the screen shows.
    private static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
            Frame();
        GUIText clock = GameObject.Find("GUIDateTime").guiText;
        Camera camera = GameObject.Find("Main Camera").camera;
        Color colour = clock.material.color;
        System.Console.WriteLine(level + " | " + clock.text + " | " + (clock.enabled ? "shown" : "hidden")
            + " | colour " + Show(new Vector3(colour.r, colour.g, colour.b))
            + " | clock " + Show(clock.transform.position) + " | code " + Show(GameObject.Find("GUICodePays").transform.position)
            + " | field of view " + camera.fieldOfView.ToString("0.##") + " | camera " + Show(camera.transform.position)
            + " | logo " + GameObject.Find("Logo").transform.eulerAngles.y + " | banner x " + GameObject.Find("Banner").transform.position.x.ToString("0.###")
            + " | title " + Show(GameObject.Find("Title").transform.position));
    }

    private static GameObject Add(string name, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        scene.Add(o);
        return o;
    }

    private static string Show(Vector3 v)
    {
        return "(" + v.x.ToString("0.###") + ", " + v.y.ToString("0.###") + ", " + v.z.ToString("0.###") + ")";
    }
}
