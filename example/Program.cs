// The host's part, which Unity plays in the real game: builds each scene in code when Application.LoadLevel asks
// for it, passes the player's input from standard input, runs frames and prints the screen.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

// The data folder is relative to the working directory. The first screen is printed, then each
// line of standard input goes through Do until input ends.
Host.Start(args, "data");
Console.Write(Host.Display());
for (string line; (line = Console.ReadLine()) != null;) Console.Write(Host.Do(line));

public static class Host {
    public static GameObject car;
    /// <summary>
    /// Race sets this. Display reads it only while its object is still in Engine.objects, so after
    /// a scene change a speedometer from an earlier race is not printed.
    /// </summary>
    static TextMesh speedometer;
    /// <summary>
    /// The one touch carried from frame to frame, null when no finger is down. Frame turns a Began
    /// or Moved touch into Stationary after its frame and drops an Ended one.
    /// </summary>
    static Touch? touch;
    /// <summary>
    /// Counts of ad requests, Play Games messages and opened URLs that Display has already printed;
    /// it prints only the entries past them and then moves the counts up.
    /// </summary>
    static int asked, sent, opened;

    // args: the scene to load (Menu2 when none); a room and a participant after a level race it in multiplayer.
    public static void Start(string[] args, string data) {
        Screen.width = 1280;
        Screen.height = 720;
        // This is set before the PlayerPrefs calls below, because the prefs are read from this
        // folder and moving to a new folder discards what was held in memory.
        Application.persistentDataPath = Path.GetFullPath(data);
        // These statics outlive an earlier Start in the same process, as happens in the tests, so
        // they are reset here.
        Input.acceleration = Vector3.zero;
        Time.timeScale = 1;
        touch = null;
        bool multiplayer = args.Length == 3;
        if (multiplayer) {
            PreviewLabs.PlayerPrefs.SetString("roomId", args[1]);
            PreviewLabs.PlayerPrefs.SetString("participantId", args[2]);
        }
        Engine.scenes["Menu2"] = Menu2;
        Engine.scenes["Menu"] = Menu;
        for (int i = 1; i <= 30; i++) {
            // Declared inside the loop so each closure keeps its own value; only level 6 gets the
            // bolum6 vehicles and three lanes.
            bool bolum6 = i == 6;
            Engine.scenes[i.ToString()] = () => { if (multiplayer) Race<hareketmultiplayer>(2, bolum6); else Race<hareket>(2, bolum6); };
        }
        foreach (string quick in new[] { "clioquick", "camaroquick", "lamboquick", "otobusquick" }) Engine.scenes[quick] = () => Race<hareketquick>(100, false);
        Engine.Load(args.Length > 0 ? args[0] : "Menu2");
        // This first frame runs the scripts' Start and their first OnGUI, so the opening Display
        // already shows the scene's screen.
        Frame();
    }

    // One line of the player's input; at least one frame runs (after a touch ends or a key is let go, one more shows what it did), then the screen is returned.
    public static string Do(string line) {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Words not listed below, and an empty line, still run this one frame.
        int frames = 1;
        switch (w.FirstOrDefault()) {
            case "down": Press(TouchPhase.Began, w); break;
            case "move": Press(TouchPhase.Moved, w); break;
            case "up": Press(TouchPhase.Ended, w); break;
            // Traced: a Began frame here, then the loop's frame with the Ended touch that
            // GUI.Button reads as a click, then the extra frame below.
            case "tap": Press(TouchPhase.Began, w); Frame(); Press(TouchPhase.Ended, w); break;
            // The key is held only for this frame, because Frame clears Input.keys; the loop's
            // frame then runs with it let go. The name is matched ignoring case, so escape gives
            // KeyCode.Escape, and an unknown name throws.
            case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1], true)); Frame(); break;
            case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
            case "run": frames = int.Parse(w[1]); break;
        }
        for (int i = 0; i < frames; i++) Frame();
        if (w.FirstOrDefault() is "up" or "tap") Frame();
        var text = new StringBuilder();
        if (w.FirstOrDefault() == "objects")
            foreach (var g in Engine.objects) {
                var body = (Rigidbody)g.GetComponent("Rigidbody");
                text.AppendLine($"{g.name} at {Show(g.transform.position)}" + (body == null ? "" : $" moving {Show(body.velocity)}") + (g.active ? "" : " (inactive)"));
            }
        return text + Display();
    }

    // Points are given from the top left, as the screen is printed; Unity's touches count from the bottom left.
    static void Press(TouchPhase phase, string[] w) => touch = new Touch { phase = phase, position = new Vector2(float.Parse(w[1]), Screen.height - float.Parse(w[2])) };

    static void Frame() {
        Input.touches = touch.HasValue ? new[] { touch.Value } : new Touch[0];
        Engine.Frame();
        Input.keys.Clear();
        // So after down the finger stays held as Stationary through later frames, while up or tap
        // leave no touch once their Ended frame has run.
        touch = touch?.phase == TouchPhase.Ended ? null : touch.HasValue ? new Touch { phase = TouchPhase.Stationary, position = touch.Value.position } : null;
    }

    public static string Display() {
        var text = new StringBuilder($"--- {Application.loadedLevelName}" + (speedometer != null && Engine.objects.Contains(speedometer.gameObject) ? $", speed {speedometer.text}" : "") + "\n");
        foreach (var d in Engine.drawn) text.AppendLine($"{d.kind} [{d.rect.x},{d.rect.y} {d.rect.width}x{d.rect.height}] {d.text}");
        foreach (string url in Engine.opened.Skip(opened)) text.AppendLine("opened " + url);
        foreach (string ad in AdmobAd.Instance().asked.Skip(asked)) text.AppendLine("ad: " + ad);
        var messages = GoogleGPGS.Instance().sent;
        if (messages.Count > sent) text.AppendLine($"play games: {messages.Count - sent} messages, the last to {messages[^1].roomId}/{messages[^1].participantId}: {Encoding.UTF8.GetString(messages[^1].data)}");
        (opened, asked, sent) = (Engine.opened.Count, AdmobAd.Instance().asked.Count, messages.Count);
        return text.ToString();
    }

    static string Show(Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";

    static GameObject Make(string name, float x, float y, float z, float width, float height, float length) {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.transform.localScale = new Vector3(width, height, length);
        return g;
    }

    // A prefab: only cloned, it takes no part in frames.
    static GameObject Prefab(string name, float width, float height, float length) {
        var g = Make(name, 0, 0, 0, width, height, length);
        Engine.objects.Remove(g);
        return g;
    }

    // Blank placeholder textures, materials and skins, named after their field.
    static T Fill<T>(T script) where T : Component {
        // GetFields sees public fields only. Each field of these types gets a fresh object named
        // after the field, so GUI prints textures by field name, such as kilit or pauseicon in the
        // tests.
        foreach (var field in typeof(T).GetFields())
            if (field.FieldType == typeof(Texture) || field.FieldType == typeof(Material) || field.FieldType == typeof(GUISkin)) {
                var blank = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                blank.name = field.Name;
                field.SetValue(script, blank);
            }
        return script;
    }

    static Camera MakeCamera(string name, float x) {
        var camera = Make(name, x, 0, -10, 1, 1, 1).AddComponent<Camera>();
        // This is half of the 7.2-unit height, so ScreenPointToRay gives 2 × 3.6 / 720 = 0.01 unit
        // for each pixel.
        camera.orthographicSize = 3.6f;
        return camera;
    }

    static GameObject Target(string name, float x, float y, float z, float width, float height, float length) {
        var g = Make(name, x, y, z, width, height, length);
        g.AddComponent<Collider>();
        return g;
    }

    static void Menu2() {
        car = Make("araba", 0, 0.7f, 0, 1.8f, 1.4f, 4);
        car.AddComponent<Rigidbody>();
        car.AddComponent<CarControl>();
        Fill(car.AddComponent<menuscript2>()).araba = car;
    }

    // The cameras see 12.8 x 7.2 units, 100 pixels a unit: kamera1 the main targets, kamera2 the levels and back.
    static void Menu() {
        var menu = Fill(new GameObject("menu").AddComponent<menuscript>());
        menu.kamera1 = MakeCamera("kamera1", 0);
        menu.kamera2 = MakeCamera("kamera2", 100);
        menu.kamera3 = MakeCamera("kamera3", 200);
        menu.kamera2.active = menu.kamera3.active = false;
        // Traced: tap 640 210 is (640, 510) from the bottom, which gives a ray at x 0, y (510 −
        // 360) × 0.01 = 1.5, and that hits campaign.
        Target("campaign", 0, 1.5f, 0, 4, 1, 1);
        Target("quickplay", 0, 0, 0, 4, 1, 1);
        Target("rate", 0, -1.5f, 0, 4, 1, 1);
        // Seen from kamera2 at x 100, tap 100 60 gives x 100 + (100 − 640) × 0.01 = 94.6 and y 3.
        Target("back", 94.6f, 3, 0, 1.6f, 0.8f, 1);
        for (int level = 1; level <= 30; level++) {
            // Six columns 1.8 apart around x 100, and rows 1.1 apart going down from y 1.8, with
            // the row found by integer division. Level 3 sits at (99.1, 1.8), which is the tap 550
            // 180.
            float x = 100 + ((level - 1) % 6 - 2.5f) * 1.8f, y = 1.8f - (level - 1) / 6 * 1.1f;
            Target(level.ToString(), x, y, 0, 1.5f, 0.9f, 0.18f);
            // A lock sits at z −1, so its front face is nearer the camera at z −10 than the
            // level's and Raycast hits it first; level 1 never gets one.
            if (level > 1) Target("k" + level, x, y, -1, 1.5f, 0.9f, 0.1f);
        }
    }

    static void Race<T>(int varisyeri, bool bolum6) where T : MonoBehaviour, new() {
        car = Make("araba", 1.5f, 0.7f, 0, 1.8f, 1.4f, 4);
        car.tag = "car";
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        car.AddComponent<CarControl>();
        // dynamic, because hareket, hareketmultiplayer and hareketquick share these field names
        // but no common type; a script that lacks one of them throws when that field is set.
        dynamic script = Fill(car.AddComponent<T>());
        script.ickamera = Make("ickamera", 1.5f, 1.2f, 0, 1, 1, 1).AddComponent<Camera>();
        script.diskamera = Make("diskamera", 1.5f, 4, -10, 1, 1, 1).AddComponent<Camera>();
        script.diskamera.active = false;
        script.direksiyon = new GameObject("direksiyon");
        script.hizsayi = speedometer = new GameObject("hizsayi").AddComponent<TextMesh>();
        script.varisyeri = varisyeri;
        var yol = Prefab("yol", 12, 0.1f, 200);
        yol.AddComponent<yolscript>();
        var road = new GameObject("yololusturma").AddComponent<yololusturma>();
        road.araba = car;
        road.yol = yol;
        var traffic = new GameObject("aracolusturma").AddComponent<aracolusturma>();
        traffic.araba = car;
        traffic.araclar = new[] { Traffic("kamyon", 2.4f, 3, 8, bolum6), Traffic("araba", 1.8f, 1.4f, 4, bolum6), Traffic("araba2", 1.8f, 1.5f, 4.4f, bolum6), Traffic("kamyonet", 2, 2, 5, bolum6) };
        traffic.seritler = bolum6 ? new[] { -3.5f, -0.5f, 2.5f } : new[] { -4.5f, -1.5f, 1.5f, 4.5f };
    }

    static GameObject Traffic(string name, float width, float height, float length, bool bolum6) {
        // Kept out of the frame like every prefab; its clones get copies of the Rigidbody,
        // Collider and script, and those scripts start in the next frame.
        var g = Prefab(name, width, height, length);
        g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>();
        if (bolum6) g.AddComponent<aracscriptbolum6>().ynokta = height / 2;
        else g.AddComponent<aracscript>().ynokta = height / 2;
        return g;
    }
}
