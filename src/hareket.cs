/*
 * Drives the player car's touch and tilt controls, its HUD and its end-of-run menus. Update reads
 * touches in fixed on-screen zones and the device tilt, and passes them to the CarControl on the
 * same object through gaz, fren and direksiyon. sayi records which pedal is held so that OnGUI can
 * keep reapplying it. Update raises oyunbittimi when the remaining distance reaches zero,
 * OnCollisionEnter raises kazami after too many hits, and Escape raises cikismi. OnGUI draws one
 * overlay chosen from these flags and pausemi, or the HUD when none is set.
 */
using UnityEngine;

public class hareket : MonoBehaviour {
	private CarControl script;
	public Material frenmaterial;
	public Camera ickamera;
	public Camera diskamera;
	public GameObject direksiyon;
	public TextMesh hizsayi;
	public GUISkin guiSkin;
	/// <summary>
	/// 1 means the interior camera is active and 0 the exterior one; the camera touch zone toggles
	/// it.
	/// </summary>
	int hangikamera=1;
	/// <summary>
	/// Pedal state shared by Update and OnGUI: 111 means gas is held, 222 means brake is held, and
	/// any other value means neither.
	/// </summary>
	double sayi;
	public Texture yukariok;
	public Texture asagiok;
	public Texture kalpicon;
	public Texture timeicon;
	public Texture yolicon;
	public Texture pauseicon;
	public Texture cameraicon;
	public int varisyeri;
	/// <summary>
	/// Start z, truncated to int; the distance driven since here, divided by 1000, is compared with
	/// varisyeri.
	/// </summary>
	int ilkz;
	/// <summary>
	/// Hits left; the car counts as crashed on the fourth qualifying hit, when this drops below
	/// zero.
	/// </summary>
	int can=3;
 bool cikismi;
 bool pausemi;
 bool kazami;
 bool oyunbittimi;
 public Texture yildiz;
 /// <summary>
 /// Latch for Escape: it stays 1 while the key is held, so cikismi is raised once per press.
 /// </summary>
 int bikere;
 int reklamsayi;

	void Start () {
		Time.timeScale=1;
		script=(CarControl) GetComponent("CarControl");
		ilkz=(int)transform.position.z;
	
	}
	
	void LateUpdate () {
	
	}
	void FixedUpdate(){
	
	
	}
	void Update () {
	if(Input.GetKey(KeyCode.Escape)) {
		if(bikere==0){cikismi=true;bikere=1;}
	}
	else bikere=0;
	// Remaining distance is varisyeri minus driven units/1000; with varisyeri 5 and ilkz 0, z =
	// 5000 gives 0, ends the run, and keeps the brake applied on every frame after.
	if((varisyeri-(transform.position.z - ilkz)/1000)<=0){
		oyunbittimi=true;	script.fren(true);
	}
	if(kazami){
			script.fren(true);
			}
		// The shown speed is the rounded velocity magnitude doubled: 12.4 rounds to 12 and shows
		// 24.
		hizsayi.text=(Mathf.RoundToInt(rigidbody.velocity.magnitude)*2).ToString();
	if(Input.touchCount>0){
		for(var i =0;i<Input.touchCount;i++){

			var dokulan= Input.touches[i];
			if(dokulan.phase==TouchPhase.Began) {
				// Zones use integer division on Screen.height and measure from the bottom-left, as
				// touch coordinates do; at height 720 the gas zone spans x from width-204 to
				// width-24 and y from 24 to 204, and the brake zone sits to its left, from
				// width-408 to width-228.
				if(dokulan.position.x > Screen.width-Screen.height/60*17 && dokulan.position.x < Screen.width-Screen.height/30 && dokulan.position.y>Screen.height/30 && dokulan.position.y<Screen.height/60*17){
					script.gaz(true);
					sayi=111;
					continue;}
				if(dokulan.position.x > Screen.width-Screen.height/60*34  && dokulan.position.x < Screen.width-Screen.height/60*19 && dokulan.position.y>Screen.height/30 && dokulan.position.y<Screen.height/60*17){
					script.fren(true);
					frenmaterial.SetFloat("_Intensity",5f);
					sayi=222;
					continue;}
				// Pause zone in the top-right corner; timeScale 0 stops game time until RESUME or
				// a level load sets it back to 1.
				if(dokulan.position.x > Screen.width-Screen.height/120*19 && dokulan.position.x < Screen.width-Screen.height/30 && dokulan.position.y>Screen.height-Screen.height/120*19 && dokulan.position.y < Screen.height-Screen.height/30){
					pausemi=true;Time.timeScale=0;
					continue;}
				// Camera zone to the left of pause: switching to the interior camera shows the
				// banner ad, and switching to the exterior camera hides it.
				if(dokulan.position.x > Screen.width-Screen.height/120*38  && dokulan.position.x < Screen.width-Screen.height/120*23 && dokulan.position.y>Screen.height-Screen.height/120*19 && dokulan.position.y < Screen.height-Screen.height/30){
					if(hangikamera==0){diskamera.active=false;ickamera.active=true;hangikamera=1;AdmobAd.Instance().ShowBannerAd();}
					else{diskamera.active=true;ickamera.active=false;hangikamera=0;AdmobAd.Instance().HideBannerAd();}
				}
			}
			// A finger sliding between the pedals swaps gas and brake; sliding off both releases
			// both and clears sayi.
			if(dokulan.phase == TouchPhase.Moved){
				if(dokulan.position.x > Screen.width-Screen.height/60*17 && dokulan.position.x < Screen.width-Screen.height/30 && dokulan.position.y>Screen.height/30 && dokulan.position.y<Screen.height/60*17){
					script.gaz(true);
					sayi=111;
					script.fren(false);
					frenmaterial.SetFloat("_Intensity",0);
					continue;
				}
				if(dokulan.position.x > Screen.width-Screen.height/60*34  && dokulan.position.x < Screen.width-Screen.height/60*19 && dokulan.position.y>Screen.height/30 && dokulan.position.y<Screen.height/60*17){
					script.gaz(false);
					sayi=222;
					script.fren(true);
					frenmaterial.SetFloat("_Intensity",5f);
					continue;}

					script.gaz(false);
					script.fren(false);
					sayi=0;
					frenmaterial.SetFloat("_Intensity",0);
			}
			// Lifting a finger releases only the pedal under it; a finger lifted anywhere else
			// leaves the pedal state unchanged.
			if(dokulan.phase==TouchPhase.Ended){
				if(dokulan.position.x > Screen.width-Screen.height/60*17 && dokulan.position.x < Screen.width-Screen.height/30 && dokulan.position.y>Screen.height/30 && dokulan.position.y<Screen.height/60*17){
					script.gaz(false);
					sayi=0;
					continue;
				
				}
				if(dokulan.position.x > Screen.width-Screen.height/60*34  && dokulan.position.x < Screen.width-Screen.height/60*19 && dokulan.position.y>Screen.height/30 && dokulan.position.y<Screen.height/60*17){
					script.fren(false);
					frenmaterial.SetFloat("_Intensity",0);
					sayi=0;
				}
			}
		}}
		Vector3 accelerationVector = Vector3.zero;
 // The tilt axes are remapped, but only z, the negated x acceleration, is used below.
 accelerationVector.x = -Input.acceleration.y;
 accelerationVector.z =-Input.acceleration.x;
 accelerationVector.y =-Input.acceleration.z;
		// Steering is the tilt divided by speed/12, so the same tilt turns less as speed rises: at
		// magnitude 24 the tilt is halved.
		script.direksiyon(-accelerationVector.z/(rigidbody.velocity.magnitude/12));

		// The visible steering wheel turns by tilt*180 degrees about its local z axis, regardless
		// of speed.
		var angle = accelerationVector.z*180;
			Vector3 direksiyonaci=direksiyon.transform.localEulerAngles;
			direksiyonaci.z=angle;
			direksiyon.transform.localEulerAngles=direksiyonaci;



}
		
		/// <summary>
		/// Only one overlay is drawn per call, in priority order finished, exit, crashed, paused,
		/// otherwise the HUD; each overlay first calls reklamgoster.
		/// </summary>
		void OnGUI(){
		GUI.skin=guiSkin;
		var i=Screen.width;
		var b =Screen.height;
		if(oyunbittimi){reklamgoster();
			GUI.Box(new Rect(0,0,i,b),"");
			
			// Scene names are level numbers, and kacacik is raised to the next level only if it is
			// missing or equals this level, so finishing level 3 with 5 stored keeps 5.
			if(PreviewLabs.PlayerPrefs.HasKey("kacacik")){
				if(PreviewLabs.PlayerPrefs.GetInt("kacacik")==int.Parse(Application.loadedLevelName)){
					PreviewLabs.PlayerPrefs.SetInt("kacacik",int.Parse(Application.loadedLevelName)+1);
					PreviewLabs.PlayerPrefs.Flush();
				}
			}
			else{
				PreviewLabs.PlayerPrefs.SetInt("kacacik",int.Parse(Application.loadedLevelName)+1);
				PreviewLabs.PlayerPrefs.Flush();
			}
			if(GUI.Button (new Rect (i/3, b/10+50, i/3, b/10),"NEXT")) {
				Application.LoadLevel((int.Parse(Application.loadedLevelName)+1).ToString());
			}
			if(GUI.Button (new Rect (i/3, b/10*3+50, i/3, b/10), yildiz)) {
				Application.OpenURL("market://details?id=com.example.speedracer");
			}
		}
		else if(cikismi){reklamgoster();
			GUI.Box(new Rect(0,0,i,b),"");
			if(GUI.Button (new Rect (i/3, b/10+50, i/3, b/10), yildiz)) {
				Application.OpenURL("market://details?id=com.example.speedracer");
			}
			if(GUI.Button (new Rect (i/3, b/10*3+50, i/3, b/10),"EXIT")) {

				// EXIT ends the app by disposing each thread object of the current process and
				// then killing the process.
				foreach (System.Diagnostics.ProcessThread thread in System.Diagnostics.Process.GetCurrentProcess().Threads) thread.Dispose();
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
		}
		else if(kazami){reklamgoster();
			GUI.Box(new Rect(0,0,i,b),"");
			if(GUI.Button (new Rect (i/3, b/10+50, i/3, b/10),"RESTART")) {
				Time.timeScale=1;
				Application.LoadLevel(Application.loadedLevelName);
			}
			if(GUI.Button (new Rect (i/3, b/10*3+50, i/3, b/10),"MENU")) {

				Time.timeScale=1;
				Application.LoadLevel("Menu2");
			}
		}
		else if(pausemi){reklamgoster();
			GUI.Box(new Rect(0,0,i,b),"");
			if(GUI.Button (new Rect (i/3, b/10+50, i/3, b/10),"RESTART")) {
				Time.timeScale=1;
				Application.LoadLevel(Application.loadedLevelName);
			}
			if(GUI.Button (new Rect (i/3, b/10*3+50, i/3, b/10),"RESUME")) {
				pausemi=false;
				Time.timeScale=1;
			}
			if(GUI.Button (new Rect (i/3, b/10*5+50, i/3, b/10),"MENU")) {
				Time.timeScale=1;
				
				Application.LoadLevel("Menu2");
			}
		}
		else{
			// HUD rects measure from the top-left; at height 720 the pedal labels at y = b/60*43
			// with height b/4 span 516 to 696 from the top, the same rows as the touch zones
			// measured from the bottom.
			GUI.Label(new Rect(i-b/120*38,b/30,b/8,b/8),cameraicon);
			GUI.Label(new Rect(i-b/120*19,b/30,b/8,b/8),pauseicon);
			GUI.Label(new Rect(b/30,b/30,b/8,b/8),yolicon);
			GUI.Label(new Rect(b/120*21,b/30,b/2,b/8),Mathf.RoundToInt(varisyeri-(transform.position.z - ilkz)/1000).ToString());
			GUI.Label(new Rect(b/30,b/120*23,b/8,b/8),kalpicon);
			GUI.Label(new Rect(b/120*21,b/120*23,b/8,b/8),(can).ToString());
			GUI.Label(new Rect(i-b/60*17,b/60*43,b/4,b/4),yukariok);
			GUI.Label(new Rect(i-b/60*34,b/60*43,b/4,b/4),asagiok);

			
		// Invisible buttons over the pedal images set sayi, which is reapplied on every OnGUI
		// call, so a click keeps the pedal held until Update changes sayi.
		if(GUI.Button (new Rect (i-b/60*17, b/60*43, b/4, b/4), "", GUIStyle.none)) {
			script.gaz(true);
			sayi=111;
		}
		if(GUI.Button (new Rect (i-b/60*34, b/60*43, b/4, b/4), "", GUIStyle.none)) {
			script.fren(true);
			frenmaterial.SetFloat("_Intensity",5f);
			sayi=222;
		}
		if (sayi== 111) {
			script.gaz (true);
		} else if (sayi == 222) {
			script.fren (true);
		} else {
			script.gaz (false);
			script.fren(false);
			frenmaterial.SetFloat("_Intensity",0);
		}

		}
		
	}
	void OnCollisionEnter(Collision col)
	{
		// Only these clone names and the object named Cube cost a life; every other collision is
		// ignored.
		if(col.collider.gameObject.name=="kamyon(Clone)" || col.collider.gameObject.name=="araba(Clone)" || col.collider.gameObject.name=="araba2(Clone)"|| col.collider.gameObject.name=="kamyonet(Clone)" || col.collider.gameObject.name=="Cube")
		{
			can--;
			if(can<0) kazami=true;
		}
	}
	
	public void reklamgoster(){
		// reklamsayi is never reset here, so the interstitial is requested only on the first
		// overlay draw in this component's life, not on every OnGUI call.
		if(reklamsayi==0)
		{AdmobAd.Instance().ShowInterstitialAd();
		reklamsayi=1;}
	}
	public void bannerackapat(){
	}
}
