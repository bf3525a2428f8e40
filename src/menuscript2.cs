/// <summary>
/// Runs an IMGUI menu as a state machine over hangimenu: 6 shows the reklam page, 0 waits for a
/// tap, 1 is the main menu, 2 the campaign level grid, 3 the rate and exit menu, 4 the quick-race
/// car picker and 5 an unlock notice. Start reads the saved kacacik value, which limits the
/// playable levels and decides which cars are unlocked. Update changes state on Escape and on a
/// touch, and OnGUI draws the current state and changes it on button presses.
/// </summary>
[System.Serializable]
public class menuscript2 : UnityEngine.MonoBehaviour {
    public UnityEngine.Material frenmaterial;
    public UnityEngine.GameObject araba;
    public UnityEngine.GUISkin guiSkin;
    public UnityEngine.GUISkin guiSkin2;
    public UnityEngine.GameObject kup;
    public UnityEngine.Texture kilit;
    public UnityEngine.Texture yildiz;
    public UnityEngine.Texture otobus;
    public UnityEngine.Texture clio;
    public UnityEngine.Texture lambo;
    public UnityEngine.Texture camaro;
    private bool reklamacilsin;
    public UnityEngine.Texture reklam;
    public UnityEngine.Texture carpi;
    /// <summary>
    /// Level number shown in the unlock notice, set by whichever locked car button was pressed.
    /// </summary>
    private int kaciacmali;
    private bool camaroacikmi;
    private bool lamboacikmi;
    private bool otobusacikmi;
    /// <summary>
    /// Starts at 6 through the constructor, so the reklam page is drawn first.
    /// </summary>
    private int hangimenu;
    private CarControl script;
    private int kacacik;
    /// <summary>
    /// Stays 1 while Escape is held, so one press changes the menu only once.
    /// </summary>
    private int bikere;
    public menuscript2() {
        reklamacilsin = true;
        hangimenu = 6;
        kacacik = 1;
    }
    public virtual void Start() {
        frenmaterial.SetFloat("_Intensity", 5f);
        script = (CarControl)this.GetComponent("CarControl");
        script.gaz(true);
        if (PreviewLabs.PlayerPrefs.HasKey("kacacik")) {
            kacacik = PreviewLabs.PlayerPrefs.GetInt("kacacik");
            PreviewLabs.PlayerPrefs.Flush();
        }
        // The thresholds add up: 7 unlocks camaro, 13 adds lambo and 19 adds otobus, so a saved
        // value of 12 unlocks only camaro.
        if (kacacik >= 19) {
            camaroacikmi = true;
            lamboacikmi = true;
            otobusacikmi = true;
        } else if (kacacik >= 13) {
            camaroacikmi = true;
            lamboacikmi = true;
        } else if (kacacik >= 7) {
            camaroacikmi = true;
        }
    }
    public virtual void Update() {
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape)) {
            if (bikere == 0) {
                // Escape toggles between the main menu and menu 3, and from any other state it
                // goes to the main menu.
                if (hangimenu == 1) hangimenu = 3; else hangimenu = 1;
                bikere = 1;
            }
        } else {
            bikere = 0;
        }
        if (UnityEngine.Input.touchCount != 0) {
            for (int index = 0; index < UnityEngine.Input.touchCount; index++) {
                UnityEngine.Touch touch = UnityEngine.Input.touches[index];
                // Only a touch that begins while the tap screen is showing moves on to the main
                // menu.
                if (touch.phase == UnityEngine.TouchPhase.Began && hangimenu == 0) hangimenu = 1;
            }
        }
    }
    public virtual void OnGUI() {
        UnityEngine.GUI.skin = guiSkin;
        int width = UnityEngine.Screen.width;
        int height = UnityEngine.Screen.height;
        if (hangimenu == 0) UnityEngine.GUI.Label(new UnityEngine.Rect(0, height / 5, width, height / 5), "Tap to Play"); else if (hangimenu == 1) {
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 50, height / 20 * 11, width / 8 * 3, height / 10), "QUICK RACE")) hangimenu = 4;
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 50, height / 20 * 14, width / 8 * 3, height / 10), "CAMPAIGN")) hangimenu = 2;
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 50, height / 20 * 17, width / 8 * 3, height / 10), "RATE")) UnityEngine.Application.OpenURL("market://details?id=com.example.speedtrafficracer");
        } else {
            if (hangimenu == 2) {
                // Six columns by five rows give levels 1 to 30, numbered column + (row - 1) * 6,
                // so column 3 row 2 is level 9. X positions use width/19 units: column c starts at
                // 3c - 2 units and is 2 wide, so the grid ends at 18 units. Y positions use
                // height/16 units: row r starts at 3r - 1 and is 2 tall.
                for (int column = 1; column < 7; column++) {
                    for (int row = 1; row < 6; row++) {
                        // Levels up to kacacik load the scene named by their number, and later
                        // levels show the lock texture on a button that does nothing.
                        if (column + (row - 1) * 6 <= kacacik) {
                            if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 19 * column + width / 19 * 2 * (column - 1), height / 16 * row + height / 16 * 2 * (row - 1) + height / 16, width / 19 * 2, height / 16 * 2), (column + (row - 1) * 6).ToString())) {
                                UnityEngine.Application.LoadLevel((column + (row - 1) * 6).ToString());
                            }
                        } else if (column + (row - 1) * 6 > kacacik) {
                            if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 19 * column + width / 19 * 2 * (column - 1), height / 16 * row + height / 16 * 2 * (row - 1) + height / 16, width / 19 * 2, height / 16 * 2), kilit)) {}
                        }
                    }
                }
            } else if (hangimenu == 3) {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 50, height / 20 * 14, width / 8 * 3, height / 10), yildiz)) UnityEngine.Application.OpenURL("market://details?id=com.example.speedtrafficracer");
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 50, height / 20 * 17, width / 8 * 3, height / 10), "EXIT")) {
                    foreach (System.Diagnostics.ProcessThread thread in System.Diagnostics.Process.GetCurrentProcess().Threads) thread.Dispose();
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            } else if (hangimenu == 4) {
                // Cars are squares of side 2h/7 in a 2 by 2 grid, with rows at h/7 and 4h/7. The
                // gap g = (width - 4h/7) / 3 places the left column at g and the right column at
                // 2g + 2h/7, which leaves three equal gaps. At 1280 by 720, h/7 is 102 and g is
                // 290, so the columns start at 290 and 784.
                if (UnityEngine.GUI.Button(new UnityEngine.Rect((width - height / 7 * 4) / 3, height / 7, height / 7 * 2, height / 7 * 2), clio)) UnityEngine.Application.LoadLevel("clioquick");
                if (camaroacikmi) {
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect((width - height / 7 * 4) / 3 * 2 + height / 7 * 2, height / 7, height / 7 * 2, height / 7 * 2), camaro)) UnityEngine.Application.LoadLevel("camaroquick");
                } else {
                    // A locked car gets a lock button that stores the needed level and opens the
                    // notice. The car texture label is drawn afterwards on the same rect, so it
                    // appears on top.
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect((width - height / 7 * 4) / 3 * 2 + height / 7 * 2, height / 7, height / 7 * 2, height / 7 * 2), kilit)) {
                        kaciacmali = 7;
                        hangimenu = 5;
                    }
                    UnityEngine.GUI.Label(new UnityEngine.Rect((width - height / 7 * 4) / 3 * 2 + height / 7 * 2, height / 7, height / 7 * 2, height / 7 * 2), camaro);
                }
                if (lamboacikmi) {
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect((width - height / 7 * 4) / 3, height / 7 * 4, height / 7 * 2, height / 7 * 2), lambo)) UnityEngine.Application.LoadLevel("lamboquick");
                } else {
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect((width - height / 7 * 4) / 3, height / 7 * 4, height / 7 * 2, height / 7 * 2), kilit)) {
                        kaciacmali = 13;
                        hangimenu = 5;
                    }
                    UnityEngine.GUI.Label(new UnityEngine.Rect((width - height / 7 * 4) / 3, height / 7 * 4, height / 7 * 2, height / 7 * 2), lambo);
                }
                if (otobusacikmi) {
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect((width - height / 7 * 4) / 3 * 2 + height / 7 * 2, height / 7 * 4, height / 7 * 2, height / 7 * 2), otobus)) UnityEngine.Application.LoadLevel("otobusquick");
                } else {
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect((width - height / 7 * 4) / 3 * 2 + height / 7 * 2, height / 7 * 4, height / 7 * 2, height / 7 * 2), kilit)) {
                        kaciacmali = 19;
                        hangimenu = 5;
                    }
                    UnityEngine.GUI.Label(new UnityEngine.Rect((width - height / 7 * 4) / 3 * 2 + height / 7 * 2, height / 7 * 4, height / 7 * 2, height / 7 * 2), otobus);
                }
            }
        }
        // This check runs after the state chain, so a lock press in state 4 shows the notice in
        // the same OnGUI pass. OK leads to the campaign grid.
        if (hangimenu == 5) {
            UnityEngine.GUI.Label(new UnityEngine.Rect(0, height / 5, width, height / 5), "UNLOCK  LEVEL  " + kaciacmali + "  TO  PLAY");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 16 * 5, height / 20 * 11, width / 8 * 3, height / 10), "OK")) hangimenu = 2;
        }
        if (hangimenu == 6) {
            UnityEngine.GUI.skin = guiSkin2;
            // The texture covers the left seven eighths of the screen. An empty button over the
            // same area opens a store page, and a square button of side width/8 in the
            // bottom-right corner moves to the tap screen.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, width / 8 * 7, height), reklam, UnityEngine.ScaleMode.StretchToFill, true, 10f);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 0, width / 8 * 7, height), string.Empty)) {
                reklamacilsin = false;
                UnityEngine.Application.OpenURL("market://details?id=com.example.busdrivingsimulator");
            } else if (UnityEngine.GUI.Button(new UnityEngine.Rect(width / 8 * 7, height - width / 8, width / 8, width / 8), carpi)) {
                reklamacilsin = false;
                hangimenu = 0;
            }
        }
    }
    public virtual void Main() {
    }
}
