/*
 * Drives the player's car in a single-player level. Each frame it turns touches on screen zones
 * and device tilt into calls to the CarControl component's gaz, fren and direksiyon, and tracks
 * the distance left to varisyeri. Update and OnCollisionEnter set flags, and OnGUI uses them to
 * pick one overlay or the driving HUD. Each overlay requests one interstitial as soon as it
 * appears, and its buttons reload scenes or end the process. Start caches the component and the
 * starting z before the first Update uses them.
 */
using UnityEngine;
using System;

[Serializable]
public class hareketquick : MonoBehaviour
{
    /// <summary>
    /// Found by name in Start on the same GameObject. All pedal and steering input and the finish
    /// and crash checks go through it.
    /// </summary>
    CarControl script;
    /// <summary>
    /// _Intensity is set to 5 while braking from the brake zone and to 0 when the brake is released
    /// or the finger drags off it.
    /// </summary>
    public Material frenmaterial;
    public Camera ickamera;
    public Camera diskamera;
    public GameObject direksiyon;
    public TextMesh hizsayi;
    public GUISkin guiSkin;
    /// <summary>
    /// The toggle's record of the active camera: 1 for ickamera, 0 for diskamera. The camera zone
    /// flips it; the cameras' own starting state comes from the scene.
    /// </summary>
    int hangikamera = 1;
    double sayi;

    public Texture yukariok;
    public Texture asagiok;

    public Texture kalpicon;
    public Texture timeicon;
    public Texture yolicon;
    public Texture pauseicon;
    public Texture cameraicon;

    /// <summary>
    /// Race length in thousands of z units measured from ilkz. For example, with a value of 3 the
    /// race ends after more than 3000 units.
    /// </summary>
    public int varisyeri;
    /// <summary>
    /// Starting z truncated by the int cast, so a start at 40.9 records 40.
    /// </summary>
    int ilkz;
    /// <summary>
    /// Lives left, starting at 3. The fourth counted hit takes it to -1 and sets kazami.
    /// </summary>
    int can = 3;

    /// <summary>
    /// OnGUI checks these flags in the order oyunbittimi, cikismi, kazami, pausemi. Only pausemi is
    /// ever cleared here, by RESUME.
    /// </summary>
    bool cikismi;
    bool pausemi;
    bool kazami;
    bool oyunbittimi;

    public Texture yildiz;
    /// <summary>
    /// Holds 1 while Escape is down, so one press sets cikismi only once.
    /// </summary>
    int bikere;
    /// <summary>
    /// Set after the first interstitial request and never reset here, so each component instance
    /// requests at most one.
    /// </summary>
    int reklamsayi;

    // Use this for initialization
    public void Start()
    {
        // Time.timeScale survives scene loads, so this makes sure the level starts unpaused.
        Time.timeScale = 1;
        script = (CarControl)GetComponent("CarControl");
        ilkz = (int)transform.position.z;
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            if (bikere == 0)
            {
                cikismi = true;
                bikere = 1;
            }
        }
        else
        {
            bikere = 0;
        }

        // Example: varisyeri 3, ilkz 0 and z 3100 give 3 - 3.1 = -0.1, which ends the race and
        // applies the brake. A result of exactly 0 still counts as running.
        if ((varisyeri - ((transform.position.z - ilkz) / 1000)) >= 0)
        {
        }
        else
        {
            oyunbittimi = true;
            script.fren(true);
        }

        // After the last life is lost, the brake is applied at the start of every Update. Touch
        // handling later in the frame may still release it.
        if (kazami == true)
        {
            script.fren(true);
        }

        // Speed rounded to an int, then doubled; for example, 9.4 becomes 9 and shows 18.
        hizsayi.text = ((Mathf.RoundToInt(this.rigidbody.velocity.magnitude)) * 2).ToString();

        // Touches are handled one at a time by phase. Stationary and Canceled touches change
        // nothing, so held pedals keep their last state.
        if (Input.touchCount > 0)
        {

            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:


                        // Touch y counts from the bottom. For a height of 600: 600/60*17 = 170 and
                        // 600/30 = 20, so the accelerator zone is x from width-170 to width-20 and
                        // y from 20 to 170. This matches the yukariok label drawn from top 430
                        // with height 150.
                        if (touch.position.x > Screen.width - Screen.height / 60 * 17)
                        {
                            if (touch.position.x < Screen.width - Screen.height / 30)
                            {
                                if (touch.position.y > (Screen.height / 30))
                                {
                                    if (touch.position.y < (Screen.height / 60 * 17))
                                    {
                                        script.gaz(true);
                                        sayi = 111;
                                        // Leaving the switch here stops the brake, pause and
                                        // camera zones from also being tested for this touch.
                                        break;
                                    }
                                }
                            }
                        }


                        // Brake zone in the same y band. For a height of 600 it spans x from
                        // width-340 to width-190, under the asagiok label.
                        if (touch.position.x > Screen.width - Screen.height / 60 * 34)
                        {
                            if (touch.position.x < Screen.width - Screen.height / 60 * 19)
                            {
                                if (touch.position.y > (Screen.height / 30))
                                {
                                    if (touch.position.y < (Screen.height / 60 * 17))
                                    {
                                        script.fren(true);
                                        frenmaterial.SetFloat("_Intensity", 5);
                                        sayi = 222;
                                        break;
                                    }
                                }
                            }
                        }


                        // Pause zone in the top-right. For a height of 600 it covers x from
                        // width-95 to width-20 and y from 505 to 580 measured from the bottom,
                        // which is the pauseicon label's area.
                        if (touch.position.x > Screen.width - Screen.height / 120 * 19)
                        {
                            if (touch.position.x < Screen.width - Screen.height / 30)
                            {
                                if (touch.position.y > Screen.height - Screen.height / 120 * 19)
                                {
                                    if (touch.position.y < Screen.height - (Screen.height / 30))
                                    {
                                        pausemi = true;
                                        // Update and OnGUI still run while timeScale is 0, which
                                        // is what lets the pause overlay respond.
                                        Time.timeScale = 0;
                                        break;
                                    }
                                }
                            }
                        }


                        // Camera zone beside pause. For a height of 600 it covers x from width-190
                        // to width-115.
                        if (touch.position.x > Screen.width - Screen.height / 120 * 38)
                        {
                            if (touch.position.x < Screen.width - Screen.height / 120 * 23)
                            {
                                if (touch.position.y > Screen.height - Screen.height / 120 * 19)
                                {
                                    if (touch.position.y < Screen.height - (Screen.height / 30))
                                    {
                                        // Swaps cameras on each tap. Going to ickamera shows the
                                        // banner; going to diskamera hides it.
                                        if (hangikamera == 0)
                                        {
                                            diskamera.active = false;
                                            ickamera.active = true;
                                            hangikamera = 1;
                                            AdmobAd.Instance().ShowBannerAd();

                                        }
                                        else
                                        {
                                            diskamera.active = true;
                                            ickamera.active = false;
                                            hangikamera = 0;
                                            AdmobAd.Instance().HideBannerAd();
                                        }
                                    }
                                }
                            }

                        }

                        break;
                    // A dragging finger takes whichever pedal it is now over and releases the
                    // other.
                    case TouchPhase.Moved:


                        if (touch.position.x > Screen.width - Screen.height / 60 * 17)
                        {
                            if (touch.position.x < Screen.width - Screen.height / 30)
                            {
                                if (touch.position.y > (Screen.height / 30))
                                {
                                    if (touch.position.y < (Screen.height / 60 * 17))
                                    {
                                        script.gaz(true);
                                        sayi = 111;
                                        script.fren(false);
                                        frenmaterial.SetFloat("_Intensity", 0);
                                        break;
                                    }
                                }
                            }
                        }

                        if (touch.position.x > Screen.width - Screen.height / 60 * 34)
                        {
                            if (touch.position.x < Screen.width - Screen.height / 60 * 19)
                            {
                                if (touch.position.y > (Screen.height / 30))
                                {
                                    if (touch.position.y < (Screen.height / 60 * 17))
                                    {
                                        script.gaz(false);
                                        sayi = 222;
                                        script.fren(true);
                                        frenmaterial.SetFloat("_Intensity", 5);
                                        break;
                                    }
                                }
                            }
                        }

                        // Runs only for a drag outside both pedals, and it releases gas and brake
                        // together, including a pedal still held by another finger.
                        script.gaz(false);
                        script.fren(false);
                        sayi = 0;
                        frenmaterial.SetFloat("_Intensity", 0);

                        break;
                    case TouchPhase.Ended:


                        if (touch.position.x > Screen.width - Screen.height / 60 * 17)
                        {
                            if (touch.position.x < Screen.width - Screen.height / 30)
                            {
                                if (touch.position.y > (Screen.height / 30))
                                {
                                    if (touch.position.y < (Screen.height / 60 * 17))
                                    {
                                        script.gaz(false);
                                        sayi = 0;
                                        // Moves to the next touch; since the switch is the entire
                                        // loop body, this behaves like break.
                                        continue;
                                    }
                                }
                            }
                        }
                        // Releases only the pedal the finger lifts from; lifting elsewhere leaves
                        // the state unchanged.
                        if (touch.position.x > Screen.width - Screen.height / 60 * 34)
                        {
                            if (touch.position.x < Screen.width - Screen.height / 60 * 19)
                            {
                                if (touch.position.y > (Screen.height / 30))
                                {
                                    if (touch.position.y < (Screen.height / 60 * 17))
                                    {
                                        script.fren(false);
                                        frenmaterial.SetFloat("_Intensity", 0);
                                        sayi = 0;
                                    }
                                }
                            }
                        }
                        break;

                }
            }

        }

        // Only the z component of this remapped tilt, the negated x acceleration, is used below.
        Vector3 androidinput = Vector3.zero;
        androidinput.x = -Input.acceleration.y;
        androidinput.z = -Input.acceleration.x;
        androidinput.y = -Input.acceleration.z;

        // Tilt is divided by speed/12, so steering weakens with speed: at speed 36 it is a third
        // of the tilt.
        script.direksiyon(-(double)androidinput.z / ((rigidbody.velocity.magnitude) / 12));

        // The wheel model turns by tilt * 180 degrees; for example, a tilt of -0.1 gives -18.
        float angle = androidinput.z * 180;

        Vector3 direksiyonaci = direksiyon.transform.localEulerAngles;
        direksiyonaci.z = angle;
        direksiyon.transform.localEulerAngles = direksiyonaci;

    }

    public void FixedUpdate()
    {

    }

    // Update is called once per frame
    public void LateUpdate()
    {
    }

    /// <summary>
    /// OnGUI may run more than once per frame. The first true flag in priority order picks the
    /// overlay, otherwise the HUD is drawn.
    /// </summary>
    public void OnGUI()
    {
        GUI.skin = guiSkin;

        int x = Screen.width;
        int y = Screen.height;

        if (oyunbittimi == true)
        {
            // Called on every OnGUI pass while the overlay is up. The reklamsayi latch means only
            // the first pass requests an interstitial, so it shows when the overlay appears rather
            // than on a button press.
            reklamgoster();
            GUI.Box(new Rect(0, 0, x, y), string.Empty);

            if (GUI.Button(new Rect(x / 3, y / 10 + 50, x / 3, y / 10), "NEXT"))
            {
                // Loads the scene named by the current numeric scene name plus one. A scene name
                // that is not an integer makes int.Parse throw.
                Application.LoadLevel((int.Parse(Application.loadedLevelName) + 1).ToString());
            }

            if (GUI.Button(new Rect(x / 3, y / 10 * 3 + 50, x / 3, y / 10), yildiz))
            {
                Application.OpenURL("market://details?id=com.example.speedtrafficracer");
            }

        }
        else if (cikismi)
        {
            reklamgoster();
            GUI.Box(new Rect(0, 0, x, y), string.Empty);

            if (GUI.Button(new Rect(x / 3, y / 10 + 50, x / 3, y / 10), yildiz))
            {
                Application.OpenURL("market://details?id=com.example.speedtrafficracer");
            }

            if (GUI.Button(new Rect(x / 3, y / 10 * 3 + 50, x / 3, y / 10), "EXIT"))
            {

                // Disposes each ProcessThread object of the current process and then kills the
                // process, ending the app without any scene change.
                foreach (System.Diagnostics.ProcessThread thread in System.Diagnostics.Process.GetCurrentProcess().Threads)
                {
                    thread.Dispose();
                }

                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

        }
        else if (kazami == true)
        {
            // Appears after the last life is lost. Both buttons restore timeScale to 1 before
            // loading, in case a pause left it at 0.
            reklamgoster();
            GUI.Box(new Rect(0, 0, x, y), string.Empty);

            if (GUI.Button(new Rect(x / 3, y / 10 + 50, x / 3, y / 10), "RESTART"))
            {
                Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevelName);

            }

            if (GUI.Button(new Rect(x / 3, y / 10 * 3 + 50, x / 3, y / 10), "MENU"))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Menu2");
            }
        }
        else if (pausemi == true)
        {
            reklamgoster();
            GUI.Box(new Rect(0, 0, x, y), string.Empty);

            if (GUI.Button(new Rect(x / 3, y / 10 + 50, x / 3, y / 10), "RESTART"))
            {
                Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevelName);

            }

            // Unpauses in place without reloading: clears pausemi and restores normal time.
            if (GUI.Button(new Rect(x / 3, y / 10 * 3 + 50, x / 3, y / 10), "RESUME"))
            {
                pausemi = false;
                Time.timeScale = 1;

            }

            if (GUI.Button(new Rect(x / 3, y / 10 * 5 + 50, x / 3, y / 10), "MENU"))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Menu2");
            }
        }
        else
        {

            // Icon rectangles are sized from Screen.height in top-left GUI coordinates, mirroring
            // the bottom-origin touch zones tested in Update.
            GUI.Label(new Rect(x - y / 120 * 38, y / 30, y / 8, y / 8), cameraicon);
            GUI.Label(new Rect(x - y / 120 * 19, y / 30, y / 8, y / 8), pauseicon);

            GUI.Label(new Rect(y / 30, y / 30, y / 8, y / 8), yolicon);
            // Remaining distance rounded; for example, varisyeri 3 with 1600 units travelled shows
            // round(1.4) = 1.
            GUI.Label(new Rect(y / 120 * 21, y / 30, y / 2, y / 8), Mathf.RoundToInt(varisyeri - ((transform.position.z - ilkz) / 1000)).ToString());

            GUI.Label(new Rect(y / 30, y / 120 * 23, y / 8, y / 8), kalpicon);
            GUI.Label(new Rect(y / 120 * 21, y / 120 * 23, y / 8, y / 8), can.ToString());


            GUI.Label(new Rect(x - y / 60 * 17, y / 60 * 43, y / 4, y / 4), yukariok);
            GUI.Label(new Rect(x - y / 60 * 34, y / 60 * 43, y / 4, y / 4), asagiok);


        }

    }

    public void OnCollisionEnter(Collision col)
    {
        // Only the five exact names listed count as hits. Each new contact costs one life, so
        // hitting the same object again after separating costs another.
        if (col.collider.gameObject.name == "kamyon(Clone)" || col.collider.gameObject.name == "araba(Clone)" || col.collider.gameObject.name == "araba2(Clone)" || col.collider.gameObject.name == "kamyonet(Clone)" || col.collider.gameObject.name == "Cube")
        {

            can--;
            if (can < 0)
            {
                kazami = true;
            }

        }


    }

    /// <summary>
    /// Shared by all four overlays. Because the latch is never reset here, at most one interstitial
    /// is requested however many overlays appear.
    /// </summary>
    public void reklamgoster()
    {
        if (reklamsayi == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            reklamsayi = 1;
        }
    }
    public void Main()
    {

    }
}
