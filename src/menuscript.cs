/// <summary>
/// Runs a 3D menu in which each new touch is raycast from the current camera, and the name of the
/// object hit decides the action. On kamera1, the campaign and quickplay objects both switch to
/// kamera2. On kamera2, back returns to kamera1 and level objects load a scene. Start deactivates
/// objects by the saved kacacik value, and OnGUI covers the screen once a level is chosen.
/// </summary>
[System.Serializable]
public class menuscript : UnityEngine.MonoBehaviour {
    public UnityEngine.Camera kamera1;
    public UnityEngine.Camera kamera2;
    public UnityEngine.Camera kamera3;
    private UnityEngine.Camera hangikamera;
    /// <summary>
    /// Set to 1 once a touch is handled and cleared only when no finger is down, so a held touch
    /// acts just once.
    /// </summary>
    private int bikere;
    private int kacacik;
    private bool loading;
    public UnityEngine.GUISkin guiSkin;
    public menuscript() => kacacik = 1;
    public virtual void Start() {
        hangikamera = kamera1;
        if (PreviewLabs.PlayerPrefs.HasKey("kacacik")) {
            kacacik = PreviewLabs.PlayerPrefs.GetInt("kacacik");
            PreviewLabs.PlayerPrefs.Flush();
            // For example, a saved value of 4 deactivates k2, k3 and k4, and a value of 1 or less
            // deactivates nothing. Find returns null for a missing or inactive object, so each of
            // these names must exist and be active.
            for (int level = 2; level <= kacacik; level++) UnityEngine.GameObject.Find("k" + level).active = false;
        }
    }
    public virtual void Update() {
        if (UnityEngine.Input.touchCount > 0) {
            if (bikere == 0) {
                UnityEngine.RaycastHit hit;
                UnityEngine.Touch touch = UnityEngine.Input.GetTouch(0);
                UnityEngine.Ray ray = hangikamera.ScreenPointToRay(new UnityEngine.Vector3(touch.position.x, touch.position.y, 0));
                if (UnityEngine.Physics.Raycast(ray, out hit, 3000f)) {
                    if (hangikamera == kamera1) {
                        if (hit.collider.gameObject.name == "campaign") {
                            hangikamera = kamera2;
                            kamera1.active = false;
                            kamera2.active = true;
                        } else if (hit.collider.gameObject.name == "quickplay") {
                            hangikamera = kamera2;
                            kamera1.active = false;
                            kamera2.active = true;
                        } else if (hit.collider.gameObject.name == "rate") {
                            UnityEngine.Application.OpenURL("market://details?id=com.example.speedtrafficracer");
                        }
                    } else if (hangikamera == kamera2) {
                        if (hit.collider.gameObject.name == "back") {
                            hangikamera = kamera1;
                            kamera1.active = true;
                            kamera2.active = false;
                        } else if (hit.collider.gameObject.transform.localScale.z == 0.18f) {
                            loading = true;
                            UnityEngine.Application.LoadLevel(hit.collider.gameObject.name);
                        }
                    }
                }
                bikere = 1;
            }
        } else {
            bikere = 0;
        }
    }
    public virtual void OnGUI() {
        UnityEngine.GUI.skin = guiSkin;
        int width = UnityEngine.Screen.width;
        int height = UnityEngine.Screen.height;
        if (loading) UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, width, height), "LOADING");
    }
    public virtual void Main() {
    }
}
