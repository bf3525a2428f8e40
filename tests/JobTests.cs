/*
 * Plays the game's flows through the example's Host against the real scripts. Each test builds a
 * scene with Host.Start and drives it with Host.Do lines such as tap, run and key. It then checks
 * what Engine and the plug-in singletons recorded: button texts, opened URLs, ads, messages and
 * object positions. Host, Engine and the singletons keep static state from one test to the next,
 * so the assembly attribute runs the tests one at a time, and the tests read only the newest
 * entries of the shared lists.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One short test a job of ../shared/JOBS.md, played through the example's host on the real scripts.
public class JobTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder and saved
    /// progress from one test never reaches the next.
    /// </summary>
    string data = Path.Combine(Path.GetTempPath(), "speedtrafficracer-" + Guid.NewGuid());

    void Start(int progress, params string[] args) {
        Application.persistentDataPath = data;
        // This is kept only in memory: Host.Start keeps the prefs on this same folder, so the
        // scripts still read it. Start(3) opens levels 1 to 3 and leaves 27 locked, as the first
        // test shows.
        if (progress > 1) PreviewLabs.PlayerPrefs.SetInt("kacacik", progress);
        Host.Start(args, data);
    }

    static void Press(string text) {
        var rect = Engine.drawn.First(d => d.kind == "Button" && d.text == text).rect;
        // Taps the centre of the first button drawn with that text, in the same top-left
        // coordinates the host uses; a text that was not drawn throws.
        Host.Do($"tap {(int)(rect.x + rect.width / 2)} {(int)(rect.y + rect.height / 2)}");
    }

    static string[] Buttons() => Engine.drawn.Where(d => d.kind == "Button").Select(d => d.text).ToArray();

    static Transform Car => Host.car.transform;

    static Vector3 Velocity(GameObject g) => ((Rigidbody)g.GetComponent("Rigidbody")).velocity;

    static int Speed() => int.Parse(((TextMesh)GameObject.Find("hizsayi").GetComponent("TextMesh")).text);

    /// <summary>
    /// The vehicles cloned by aracolusturma, which is every clone except the road segments.
    /// </summary>
    static GameObject[] Traffic() => Engine.objects.Where(g => g.name.EndsWith("(Clone)") && g.name != "yol(Clone)").ToArray();

    static GameObject Prefab(int index) => ((aracolusturma)GameObject.Find("aracolusturma").GetComponent("aracolusturma")).araclar[index];

    [Fact]
    public void Menu2SplashMainMenuCampaignQuickRaceAndExit() {
        Start(3);
        Host.Do("tap 500 300");
        Assert.Equal("market://details?id=com.example.busdrivingsimulator", Engine.opened.Last());
        Host.Do("tap 1200 640");
        Assert.Equal("Tap to Play", Engine.drawn.Single().text);
        Host.Do("tap 640 100");
        Assert.Equal(new[] { "QUICK RACE", "CAMPAIGN", "RATE" }, Buttons());
        Press("RATE");
        Assert.Equal("market://details?id=com.example.speedtrafficracer", Engine.opened.Last());
        Host.Do("key escape");
        Assert.Equal(new[] { "yildiz", "EXIT" }, Buttons());
        Host.Do("key escape");
        Press("QUICK RACE");
        Assert.Equal(new[] { "clio", "kilit", "kilit", "kilit" }, Buttons());
        Press("kilit");
        Assert.Contains(Engine.drawn, d => d.text == "UNLOCK  LEVEL  7  TO  PLAY");
        Press("OK");
        Assert.Equal(new[] { "1", "2", "3" }, Buttons().Where(b => b != "kilit"));
        Assert.Equal(27, Buttons().Count(b => b == "kilit"));
        Press("3");
        Assert.Equal("3", Application.loadedLevelName);
    }

    [Fact]
    public void MenuTouchesMoveBetweenCamerasAndLoadOpenLevels() {
        Start(3, "Menu");
        // Level 3 is open at progress 3, so its lock k3 is no longer found, while k4 still is.
        Assert.Null(GameObject.Find("k3"));
        Assert.NotNull(GameObject.Find("k4"));
        Host.Do("tap 640 210");
        Assert.NotNull(GameObject.Find("kamera2"));
        Host.Do("tap 100 60");
        Assert.NotNull(GameObject.Find("kamera1"));
        Assert.Null(GameObject.Find("kamera2"));
        // A y of 210 from the bottom gives (210 − 360) × 0.01 = −1.5, which is the rate target.
        Host.Do("tap 640 510");
        Assert.Equal("market://details?id=com.example.speedtrafficracer", Engine.opened.Last());
        Host.Do("tap 640 210");
        // This aims at level 4 at (100.9, 1.8), but its lock k4 is hit first, so the menu stays.
        Host.Do("tap 730 180");
        Assert.Equal("Menu", Application.loadedLevelName);
        // Only one frame runs: the menu draws LOADING in its OnGUI and the level loads at the end
        // of that same frame, so both checks hold after it.
        Host.Do("down 550 180");
        Assert.Equal("LOADING", Engine.drawn.Single().text);
        Assert.Equal("3", Application.loadedLevelName);
    }

    [Fact]
    public void GasBrakeAndTiltDriveTheCar() {
        Start(1, "clioquick");
        Host.Do("down 1160 600");
        // The finger stays down as a Stationary touch, so the gas is held for all 50 frames.
        Host.Do("run 50");
        int slow = Speed();
        Host.Do("tilt 0.5 0 0");
        Host.Do("run 10");
        Assert.True(Speed() > slow && slow > 0);
        Assert.True(Car.position.x > 1.5f);
        Assert.Equal(-90, GameObject.Find("direksiyon").transform.localEulerAngles.z);
        int fast = Speed();
        Host.Do("up 1160 600");
        // The host carries one touch at a time, so the gas is let up before the brake is pressed.
        Host.Do("down 960 600");
        Host.Do("run 20");
        Assert.True(Speed() < fast);
        Assert.Equal(5, ((hareketquick)Host.car.GetComponent("hareketquick")).frenmaterial.GetFloat("_Intensity"));
    }

    [Fact]
    public void QuickRaceCameraButtonSwapsCamerasAndBannerAndEscapeGivesExit() {
        Start(1, "clioquick");
        Host.Do("tap 1100 60");
        Assert.NotNull(GameObject.Find("diskamera"));
        Assert.Null(GameObject.Find("ickamera"));
        Assert.Equal("HideBannerAd", AdmobAd.Instance().asked.Last());
        Host.Do("tap 1100 60");
        Assert.Null(GameObject.Find("diskamera"));
        Assert.NotNull(GameObject.Find("ickamera"));
        Assert.Equal("ShowBannerAd", AdmobAd.Instance().asked.Last());
        Host.Do("key escape");
        Assert.Equal(new[] { "yildiz", "EXIT" }, Buttons());
    }

    [Fact]
    public void PauseButtonStopsTheRaceBehindRestartResumeAndMenu() {
        foreach (var args in new[] { new[] { "1" }, new[] { "clioquick" }, new[] { "3", "ROOM", "ME" } }) {
            // Each round's Host.Start puts Time.timeScale back to 1 and clears the touch.
            Start(1, args);
            Host.Do("down 1160 600");
            Host.Do("run 20");
            Host.Do("tap 1200 60");
            Assert.Equal(new[] { "RESTART", "RESUME", "MENU" }, Buttons());
            float z = Car.position.z;
            Host.Do("run 20");
            Assert.Equal(z, Car.position.z);
            Press("RESUME");
            Assert.Contains(Engine.drawn, d => d.text == "pauseicon");
            Host.Do("run 5");
            Assert.True(Car.position.z > z);
            Host.Do("tap 1200 60");
            Press("MENU");
            Assert.Equal("Menu2", Application.loadedLevelName);
        }
    }

    [Fact]
    public void FourHitsBringTheCrashScreenWithRestartMenuAndOneAd() {
        Start(1, "1");
        int ads = AdmobAd.Instance().asked.Count;
        void Crash() {
            for (int hit = 0; hit < 4; hit++) {
                Assert.DoesNotContain("MENU", Buttons());
                // The clone's collider overlaps the car's, so the next Physics.Step sends
                // OnCollisionEnter to both. Each clone makes a new pair, so every one counts as a
                // new hit.
                UnityEngine.Object.Instantiate(Prefab(1), Car.position, Quaternion.identity);
                Host.Do("run 2");
            }
            Assert.Equal(new[] { "RESTART", "MENU" }, Buttons());
        }
        Crash();
        Assert.Equal(new[] { "ShowInterstitialAd" }, AdmobAd.Instance().asked.Skip(ads));
        Press("RESTART");
        Assert.Equal("1", Application.loadedLevelName);
        Assert.Contains(Engine.drawn, d => d.text == "3");
        Crash();
        Press("MENU");
        Assert.Equal("Menu2", Application.loadedLevelName);
    }

    [Fact]
    public void FinishingALevelSavesProgressForTheNextRun() {
        Start(1, "1");
        // This is beyond level 1's finish; one frame ends the race and writes the file.
        Car.position = new Vector3(1.5f, 0.7f, 2001);
        Host.Do("run 1");
        Assert.Contains("kacacik=2", File.ReadAllLines(Path.Combine(data, "playerprefs.txt")));
        Press("NEXT");
        Assert.Equal("2", Application.loadedLevelName);
        string next = data + "-next";
        Directory.CreateDirectory(next);
        // The new folder holds only the saved file. PlayerPrefs reloads when the folder changes,
        // so what follows proves the progress was read back from disk.
        File.Copy(Path.Combine(data, "playerprefs.txt"), Path.Combine(next, "playerprefs.txt"));
        data = next;
        Start(1);
        Host.Do("key escape");
        Press("CAMPAIGN");
        Assert.Equal(new[] { "1", "2" }, Buttons().Where(b => b != "kilit"));
    }

    [Fact]
    public void MultiplayerSendsTheCarsZToTheRoom() {
        Start(1, "3", "ROOM", "ME");
        Host.Do("down 1160 600");
        Host.Do("run 20");
        var message = GoogleGPGS.Instance().sent.Last();
        Assert.Equal(("ROOM", "ME"), (message.roomId, message.participantId));
        Assert.True(Car.position.z > 0);
        // The message body is the car's z written as text.
        Assert.Equal(Car.position.z.ToString(), Encoding.UTF8.GetString(message.data));
    }

    [Fact]
    public void TrafficRunsInItsLanesAndIsRemovedOrStoppedByItsRules() {
        Start(1, "1");
        Host.Do("down 1160 600");
        Host.Do("run 300");
        Assert.NotEmpty(Traffic());
        Assert.All(Traffic(), g => {
            Assert.True(g.transform.position.z > Car.position.z - 20);
            Assert.Equal(g.transform.position.x < 0 ? -25 : 35, Velocity(g).z, 1);
            Assert.Equal(g.transform.position.x < 0 ? 180 : 0, g.transform.localEulerAngles.y);
        });
        GameObject Spawn(float x, float ahead) => UnityEngine.Object.Instantiate(Prefab(1), new Vector3(x, 0, Car.position.z + ahead), Quaternion.identity);
        // Each of these four is gone after one frame: one 21 behind, one 255 ahead, and two only 2
        // apart in the same lane.
        var gone = new[] { Spawn(4.5f, -21), Spawn(4.5f, 255), Spawn(4.5f, 150), Spawn(4.5f, 152) };
        var arrived = Spawn(Car.position.x, 50);
        Host.Do("run 1");
        Assert.Empty(gone.Intersect(Engine.objects));
        Host.Do("down 960 600");
        // The vehicle is put on the car while it brakes, and the overlap stops both bodies. It
        // then stays stopped for 45 frames and is back at its lane speed 10 frames later.
        arrived.transform.position = Car.position;
        Host.Do("run 45");
        Assert.Equal(0, Velocity(arrived).z);
        Host.Do("run 10");
        Assert.Equal(35, Velocity(arrived).z, 1);
    }

    [Fact]
    public void Level6TrafficRunsAtItsThreeLaneSpeeds() {
        Start(1, "6");
        Host.Do("down 1160 600");
        Host.Do("run 300");
        Assert.NotEmpty(Traffic());
        // Lanes at x −3.5, −0.5 and 2.5 run at 30, 27.5 and 25.
        Assert.All(Traffic(), g => Assert.Equal(g.transform.position.x < -3 ? 30 : g.transform.position.x < 0 ? 27.5 : 25, Velocity(g).z, 1));
    }

    [Fact]
    public void RoadIsMadeAheadAndRemovedBehind() {
        Start(1, "clioquick");
        // After a jump to z 1000, five frames are enough for road to exist past 1200 and for none
        // to be left before 880.
        Car.position = new Vector3(1.5f, 0.7f, 1000);
        Host.Do("run 5");
        var roads = Engine.objects.Where(g => g.name == "yol(Clone)").Select(g => g.transform.position.z).ToArray();
        Assert.Contains(roads, z => z > 1200);
        Assert.DoesNotContain(roads, z => z < 880);
    }
}
