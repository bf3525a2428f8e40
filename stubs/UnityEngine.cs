// A plain stand-in for the Unity engine (Unity 4 API), which is not to be had here: just the members
// that src/ and the example call. Engine, at the end, is the host's side: the scene, the frame and what was drawn.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
    }

    public struct Quaternion {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public static class Mathf {
        public static int RoundToInt(float f) => (int)System.Math.Round(f);
    }

    public class Object {
        public string name;

        /// <summary>
        /// The rotation argument is ignored, and each component is a shallow member-wise copy, so
        /// fields that point at other objects keep pointing at the original's; Unity applies the
        /// rotation and remaps references within the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active, transform = original.transform.Copy() };
            clone.transform.position = position;
            foreach (var component in original.components) {
                var copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            return clone;
        }

        // Gone at the end of the frame; it takes no further part in this one.
        public static void Destroy(GameObject gameObject) => gameObject.destroyed = true;
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public bool active = true;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name) {
            this.name = name;
            Engine.objects.Add(this);
        }

        internal bool live => active && !destroyed && Engine.objects.Contains(this);

        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.Find(g => g.live && g.name == name);

        /// <summary>
        /// Any tag matches here; Unity throws for a tag that is not defined in its Tag Manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.live && g.tag == tag);
    }

    public class Transform {
        public Vector3 position, localEulerAngles, localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// The angles are only added, so they may go negative or past 360; Unity rotates through a
        /// quaternion and reports localEulerAngles between 0 and 360.
        /// </summary>
        public void Rotate(float x, float y, float z) => localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);

        internal Transform Copy() => (Transform)MemberwiseClone();
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => (Rigidbody)GetComponent("Rigidbody");
        // Unity 4's shorthand for gameObject.active
        public bool active { get => gameObject.active; set => gameObject.active = value; }

        public Component GetComponent(string type) => gameObject.GetComponent(type);

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component {
        internal bool started;
        List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

        public void StartCoroutine(IEnumerator routine) {
            // A yield other than WaitForSeconds waits 0.001 s of Engine.time, so with
            // Time.timeScale at 0 it never resumes; Unity resumes a yield of null on the next
            // frame at any time scale.
            if (routine.MoveNext()) routines.Add((routine, Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0.001f)));
        }

        internal void Resume() {
            foreach (var r in routines.ToArray())
                if (r.at <= Engine.time) {
                    routines.Remove(r);
                    StartCoroutine(r.routine);
                }
        }

        internal override Component Copy() {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            copy.routines = new List<(IEnumerator, float)>();
            return copy;
        }

        // Calls the script's method of that name, private ones too, as Unity does; an exception is logged, not thrown.
        internal void Call(string method, object argument = null) {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 1 ? new[] { argument } : null); }
            catch (TargetInvocationException e) { System.Console.Error.WriteLine(e.InnerException); }
        }
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// This body has only a velocity, with no gravity, mass or rotation, unlike Unity's Rigidbody,
    /// which falls under gravity by default.
    /// </summary>
    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    // A box: the object's localScale around its position.
    public class Collider : Component {
        internal bool Overlaps(Collider other) {
            Vector3 a = transform.position, b = other.transform.position, sa = transform.localScale, sb = other.transform.localScale;
            return System.Math.Abs(a.x - b.x) * 2 < sa.x + sb.x && System.Math.Abs(a.y - b.y) * 2 < sa.y + sb.y && System.Math.Abs(a.z - b.z) * 2 < sa.z + sb.z;
        }
    }

    public class Collision {
        public Collider collider;
    }

    /// <summary>
    /// This ray has no direction, and Physics.Raycast here always looks along +z from the origin;
    /// Unity's Ray carries its own direction.
    /// </summary>
    public struct Ray {
        public Vector3 origin;
    }

    public struct RaycastHit {
        public Collider collider;
    }

    public class Camera : Component {
        public float orthographicSize = 5;

        // Orthographic, looking along +z.
        public Ray ScreenPointToRay(Vector3 point) {
            float unit = 2 * orthographicSize / Screen.height;
            return new Ray { origin = new Vector3(transform.position.x + (point.x - Screen.width / 2f) * unit, transform.position.y + (point.y - Screen.height / 2f) * unit, transform.position.z) };
        }
    }

    public static class Physics {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
            hit = default(RaycastHit);
            foreach (var c in Engine.Colliders()) {
                Vector3 p = c.transform.position, s = c.transform.localScale;
                float along = p.z - s.z / 2 - ray.origin.z;
                if (System.Math.Abs(ray.origin.x - p.x) * 2 <= s.x && System.Math.Abs(ray.origin.y - p.y) * 2 <= s.y && along >= 0 && along < distance) {
                    distance = along;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }

        // Bodies move by their velocity; two boxes that begin to overlap both get OnCollisionEnter, and their bodies stop.
        internal static void Step(float step) {
            foreach (var g in Engine.objects) {
                var body = g.live ? (Rigidbody)g.GetComponent("Rigidbody") : null;
                if (body != null) g.transform.position = new Vector3(g.transform.position.x + body.velocity.x * step, g.transform.position.y + body.velocity.y * step, g.transform.position.z + body.velocity.z * step);
            }
            var colliders = Engine.Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.rigidbody == null && b.rigidbody == null) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var body in new[] { a.rigidbody, b.rigidbody }) if (body != null) body.velocity = Vector3.zero;
                    Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            touching = now;
        }
    }

    public class TextMesh : Component {
        public string text;
    }

    public class Texture : Object { }

    public class GUISkin : Object { }

    public class GUIStyle {
        public static GUIStyle none = new GUIStyle();
    }

    public class Material : Object {
        Dictionary<string, float> values = new Dictionary<string, float>();
        public void SetFloat(string property, float value) => values[property] = value;
        public float GetFloat(string property) => values.TryGetValue(property, out float value) ? value : 0;
    }

    public enum ScaleMode { StretchToFill }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    // position counts from the bottom left
    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets touches, the keys held and acceleration before each frame.
    public static class Input {
        public static Touch[] touches = new Touch[0];
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Screen {
        public static int width = 1280, height = 720;
    }

    public static class Time {
        public static float timeScale = 1;
    }

    public static class Application {
        public static string loadedLevelName = "";
        public static string persistentDataPath = ".";

        // The level is loaded at the end of the frame, as in Unity.
        public static void LoadLevel(string name) => Engine.next = name;

        /// <summary>
        /// The URL is recorded instead of being opened.
        /// </summary>
        public static void OpenURL(string url) => Engine.opened.Add(url);
    }

    // Each OnGUI pass records what it draws; a touch that ends is a click at its point (GUI's y counts from the top).
    public static class GUI {
        public static GUISkin skin;

        public static void Box(Rect rect, string text) => Draw("Box", rect, text);
        public static void Label(Rect rect, string text) => Draw("Label", rect, text);
        public static void Label(Rect rect, Texture image) => Draw("Label", rect, image.name);
        public static bool Button(Rect rect, string text) => Draw("Button", rect, text);
        public static bool Button(Rect rect, Texture image) => Draw("Button", rect, image.name);
        public static bool Button(Rect rect, string text, GUIStyle style) => Draw("Button", rect, text);
        public static void DrawTexture(Rect rect, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => Draw("DrawTexture", rect, image.name);

        static bool Draw(string kind, Rect rect, string what) {
            Engine.drawn.Add((kind, rect, what));
            // Only the point where a touch ends counts here; Unity's GUI.Button also needs the
            // press to begin on the same button. Style and skin are ignored.
            return kind == "Button" && Engine.click.HasValue && rect.Contains(Engine.click.Value);
        }
    }

    // The host's side of the stand-in: the scenes it can build, the objects of the loaded one, and the frame.
    public static class Engine {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        public static List<string> opened = new List<string>();
        public static List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();
        internal static float time;
        internal static string next;
        internal static Vector2? click;

        // Clears the scene and has the host build the named one; a name the host has no scene for is not loaded.
        public static void Load(string name) {
            if (!scenes.ContainsKey(name)) return;
            objects.Clear();
            Application.loadedLevelName = name;
            scenes[name]();
        }

        // One frame, with a fixed step of 0.02 s scaled by Time.timeScale; at a time scale of 0 no fixed step runs.
        public static void Frame() {
            // Each frame is exactly one fixed step whose length scales with Time.timeScale; Unity
            // keeps Time.fixedDeltaTime fixed and runs as many FixedUpdate calls as game time
            // needs.
            float step = 0.02f * Time.timeScale;
            time += step;
            foreach (var s in Scripts(false)) {
                s.started = true;
                s.Call("Start");
            }
            if (step > 0) {
                foreach (var s in Scripts(true)) s.Call("FixedUpdate");
                Physics.Step(step);
            }
            foreach (var s in Scripts(true)) s.Call("Update");
            foreach (var s in Scripts(true)) s.Resume();
            foreach (var s in Scripts(true)) s.Call("LateUpdate");
            drawn.Clear();
            click = null;
            foreach (var t in Input.touches) if (t.phase == TouchPhase.Ended) click = new Vector2(t.position.x, Screen.height - t.position.y);
            // OnGUI is called once a frame here; Unity calls it several times a frame, once for
            // each GUI event.
            foreach (var s in Scripts(true)) s.Call("OnGUI");
            objects.RemoveAll(g => g.destroyed);
            if (next != null) {
                Load(next);
                next = null;
            }
        }

        static List<MonoBehaviour> Scripts(bool started) {
            var scripts = new List<MonoBehaviour>();
            foreach (var g in objects.ToArray())
                if (g.live) foreach (var c in g.components) if (c is MonoBehaviour s && s.started == started) scripts.Add(s);
            return scripts;
        }

        internal static List<Collider> Colliders() {
            var colliders = new List<Collider>();
            foreach (var g in objects) if (g.live) foreach (var c in g.components) if (c is Collider collider) colliders.Add(collider);
            return colliders;
        }

        internal static void Send(GameObject g, string method, object argument) {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour s && s.started && g.live) s.Call(method, argument);
        }
    }
}
