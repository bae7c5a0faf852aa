/*
 * Drives the player ball: it reacts to tagged trigger colliders, moves the respawn point, fades
 * out and respawns on death, slows time on pickups, and sends gameplay events to a stats server.
 * Start must run first, because it finds the DBUI and movement scripts, takes three AudioSources
 * by index and records the first checkpoint. OnTriggerEnter sends each tag to its own branch: gems
 * and time pickups, booster wind, coloured crates that set a flag and an LED and move
 * latestCheckpoint, level completion, and death ground. DieAndRise and TimeAndRise are coroutines
 * guarded by their matching bool flags, and DieAndRise reads latestCheckpoint to place the ball.
 * Most events end in PosliData, which builds a GET query and waits for the WWW request to finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DBPlayer : MonoBehaviour {
	/// <summary>
	/// SetNewBall recolours all six lights together, using the ball chosen in the shop.
	/// </summary>
	public Light light1;
	public Light light2;
	public Light light3;
	public Light light4;
	public Light light5;
	public Light light6;

	//time since ad
	public float TimeSinceAd = 0f;

	//startovaci bod
	public Vector3 gameStartingPoint;

	//start na ruknoutim
	public bool startAtStart;

	/// <summary>
	/// Respawn position read by DieAndRise: Start sets it to the scene position, crates move it 2
	/// units above themselves, and ghost triggers move it to their own position.
	/// </summary>
	public Vector3 latestCheckpoint;
	/// <summary>
	/// Set from the Booster on entering a boosterzona trigger and zeroed on leaving one.
	/// </summary>
	public Vector3 aktualniVitr;
	Booster boost;

	public GameObject zelenaled;
	public GameObject cervenaled;
	public GameObject fialovaled;
	public GameObject zlutaled;
	public GameObject modraled;
	public GameObject bilaled;
	public GameObject azurovaled;
	public GameObject oranzovaled;


	/// <summary>
	/// Each flag is set when its crate is collected, and nothing in this class resets them.
	/// </summary>
	public bool zelena;
	public bool cervena;
	public bool modra;
	public bool zluta;
	public bool fialova;
	public bool bila;
	public bool azurova;
	public bool oranzova;

	public Texture texturaAzurova;
	public Texture texturaBila;
	public Texture texturaModra;
	public Texture texturaOranzova;
	public Texture texturaZelena;
	public Texture texturaZluta;
	public Texture texturaCervena;
	public Texture texturaFialova;

	/// <summary>
	/// Each is true while the coroutine of the same name runs, so a repeated trigger does not start
	/// an overlapping copy.
	/// </summary>
	public bool dieAndRise = false;
	public bool timeAndRise = false;

	movement movementScript;
	int i;
	AudioSource objAudioSource;
	AudioSource objAudioSource2;
	AudioSource bednaAudio;
	AudioSource finalAudio;
	AudioSource timeAudio;
	DBUI DBUIScript;

	void Start () {
		//DBUI script
		DBUIScript = GameObject.Find("DBUI").GetComponent<DBUI>();  

		//kamera script
		movementScript =GameObject.Find("aPlayer").GetComponent<movement>();  

		//advertisements
		if (DBUIScript.showAdsVersion) {
			if (UnityEngine.Advertisements.Advertisement.isSupported) {
				UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
			}
		}

		//start posledniho checkpointu
		latestCheckpoint = this.gameObject.transform.position;
		DBUIScript.dying = false;
		DBUIScript.checkpoint = 1;

		//nacteni zvuku
		AudioSource[] localAudios = this.GetComponents<AudioSource>();
		// Needs at least three AudioSource components on this object, in this order, or the
		// indexing throws.
		bednaAudio=localAudios[0];
		finalAudio=localAudios[1];
		timeAudio=localAudios[2];

		//pokud je startAtStart pak se blafne pozice mice
		if (startAtStart == true) {
			// The teleport comes after latestCheckpoint is recorded, so an early death still
			// respawns at the scene position, not at gameStartingPoint.
			this.gameObject.transform.position=gameStartingPoint;
		}

		//nastaveni rotace + barvy a efektu
		SetNewBall ();

		//poslani dat do peklickynnemeudelat levelu
		PosliData2 ("start");
	}

	/// <summary>
	/// Leaving any booster zone zeroes the wind, even if the ball still overlaps another zone.
	/// </summary>
	void OnTriggerExit(Collider target) {
		if (target.gameObject.tag == "boosterzona") {
			aktualniVitr=new Vector3(0f,0f,0f);
		}
	}

	void OnTriggerEnter(Collider target) {
		if (target.gameObject.tag == "camerarangeghost") {
			print ("camer range");
			// Only applies the range when the ghost carries the component, which avoids a null
			// dereference.
			if (target.gameObject.GetComponent<CameraSetRenderDistance>()) {
				Camera.main.farClipPlane = target.gameObject.GetComponent<CameraSetRenderDistance>().cameraRange;
			}
		}
            if (target.gameObject.tag == "diamond") {
				//prida se diamant
				DBUIScript.AddGem();
                    if (timeAudio)
					timeAudio.Play ();
				// Removal waits 0.1 s, so the object stays in the scene for a few more frames.
				Destroy (target.gameObject, 0.1f);
			}
		if (target.gameObject.tag == "time") {
				Destroy (target.gameObject, 0.1f);
				// TimeAndRise sets timeAndRise while it runs, so only one runs at a time.
				if (timeAndRise == false) {
					StartCoroutine("TimeAndRise");
				}
			}
		if (target.gameObject.tag == "boosterzona") {
			//prida vektor sily kterym se kulicka ma posouvat
			boost = target.gameObject.GetComponent<Booster>();
			aktualniVitr = boost.vitr;
		}
		if (target.gameObject.tag == "zelenabedna") {
			// For example, a crate at (10, 0, 5) gives a respawn at (10, 2, 5).
			latestCheckpoint = target.gameObject.transform.position + new Vector3(0f,2f,0f);
			// The sound plays only if bednaAudio exists and the object's first AudioSource is not
			// already playing.
			if (bednaAudio)
			if (!GetComponent<AudioSource>().isPlaying) {
				bednaAudio.Play ();
			}
			zelena=true;
			Destroy (target.gameObject, 0.1f);
			zelenaled.GetComponent<Renderer>().material.color=Color.green;
			zelenaled.GetComponent<Renderer>().material.mainTexture=texturaZelena;
			// Reports the crate's tag as the event name.
			StartCoroutine(PosliData(target.gameObject.tag));
		}
		if (target.gameObject.tag == "zlutabedna") {
			// The crate with this name is collected and lit without moving the checkpoint.
			if (target.gameObject.name!="BednaZlutaX")
			latestCheckpoint = target.gameObject.transform.position + new Vector3(0f,2f,0f);
			if (bednaAudio)
			if (!GetComponent<AudioSource>().isPlaying) {
				bednaAudio.Play ();
			}
			zluta=true;
			Destroy (target.gameObject, 0.1f);
			zlutaled.GetComponent<Renderer>().material.color=Color.yellow;
			zlutaled.GetComponent<Renderer>().material.mainTexture=texturaZluta;
			StartCoroutine(PosliData(target.gameObject.tag));
		}
		if (target.gameObject.tag == "azurovabedna") {
			latestCheckpoint = target.gameObject.transform.position + new Vector3(0f,2f,0f);
			if (bednaAudio)
			if (!GetComponent<AudioSource>().isPlaying) {
				bednaAudio.Play ();
			}
			azurova=true;
			Destroy (target.gameObject,0.1f);
			azurovaled.GetComponent<Renderer>().material.color=Color.cyan;
			azurovaled.GetComponent<Renderer>().material.mainTexture=texturaAzurova;
			StartCoroutine(PosliData(target.gameObject.tag));
		}
		if (target.gameObject.tag == "modrabedna") {
			latestCheckpoint = target.gameObject.transform.position + new Vector3(0f,2f,0f);
			if (bednaAudio)
			if (!GetComponent<AudioSource>().isPlaying) {
				GetComponent<AudioSource>().Play ();
			}
			modra=true;
			Destroy (target.gameObject,0.1f);
			modraled.GetComponent<Renderer>().material.color=Color.blue;
			modraled.GetComponent<Renderer>().material.mainTexture=texturaModra;
			StartCoroutine(PosliData(target.gameObject.tag));
		}
		if (target.gameObject.tag == "bilabedna") {
			latestCheckpoint = target.gameObject.transform.position + new Vector3(0f,2f,0f);
			if (bednaAudio)
			if (!GetComponent<AudioSource>().isPlaying) {
				bednaAudio.Play ();
			}
			bila=true;
			Destroy (target.gameObject,0.1f);
			bilaled.GetComponent<Renderer>().material.color=Color.white;
			bilaled.GetComponent<Renderer>().material.mainTexture=texturaBila;
			StartCoroutine(PosliData(target.gameObject.tag));
		}
		if (target.gameObject.tag == "oranzovabedna") {
			latestCheckpoint = target.gameObject.transform.position + new Vector3(0f,2f,0f);
			if (bednaAudio)
			if (!GetComponent<AudioSource>().isPlaying) {
				bednaAudio.Play ();
			}
			oranzova=true;
			Destroy (target.gameObject,0.1f);
			// The RGB bytes 255,132,0 are divided by 255, which gives about (1, 0.52, 0).
			oranzovaled.GetComponent<Renderer>().material.color=new Color(255f/255f,132f/255f,0f/255f);
			oranzovaled.GetComponent<Renderer>().material.mainTexture=texturaOranzova;
			StartCoroutine(PosliData(target.gameObject.tag));
		}
		if (target.gameObject.tag == "cervenabedna") {
			latestCheckpoint = target.gameObject.transform.position + new Vector3(0f,2f,0f);
			if (bednaAudio)
			if (!GetComponent<AudioSource>().isPlaying) {
				bednaAudio.Play ();
			}
			cervena=true;
			Destroy (target.gameObject,0.1f);
			cervenaled.GetComponent<Renderer>().material.mainTexture=texturaCervena;
			latestCheckpoint=target.gameObject.transform.position;
			StartCoroutine(PosliData(target.gameObject.tag));
		}
		if (target.gameObject.tag == "fialovabedna") {
			latestCheckpoint = target.gameObject.transform.position + new Vector3(0f,2f,0f);
			if (bednaAudio)
			if (!GetComponent<AudioSource>().isPlaying) {
				bednaAudio.Play ();
			}
			fialova=true;
			Destroy (target.gameObject,0.1f);
			fialovaled.GetComponent<Renderer>().material.mainTexture=texturaFialova;
			StartCoroutine(PosliData(target.gameObject.tag));
		}
		// Touching this board clears the dying state without any other effect.
		if (target.gameObject.tag == "detekcnideska") {
			DBUIScript.dying=false;
		}
		if (target.gameObject.tag == "ghost") {
			DBUIScript.dying=false;
			// A ghost moves the checkpoint to its exact position with no 2-unit lift, and it
			// reports its name, not its tag.
			latestCheckpoint=target.gameObject.transform.position;
			StartCoroutine(PosliData(target.gameObject.name));
		}

			if (target.gameObject.tag == "levelcompleted") {
				DBUIScript.gameState="leveldone";
				if (finalAudio) {
					if (!finalAudio.isPlaying) {
						finalAudio.Play ();
					}
				}
				// report level as completed
				StartCoroutine(PosliData("completed"));
				// The completed report is started before LevelCompleted runs, so the request is
				// already under way.
				DBUIScript.LevelCompleted();
			}
		if (target.gameObject.tag == "deathground") {
			if (dieAndRise==false)
			StartCoroutine("DieAndRise");
		}
	}

	/// <summary>
	/// The fade object is a 1x1 black texture stretched over the whole screen by pixelInset.
	/// </summary>
	IEnumerator DieAndRise() {
		dieAndRise = true;
		DBUIScript.gameState = "Fade";
		GameObject fade = new GameObject();
		fade.AddComponent<GUITexture>();
		fade.GetComponent<GUITexture>().pixelInset = new Rect(0,0, Screen.width, Screen.height);
		Texture2D tex = new Texture2D(1,1);
		tex.SetPixel(0,0, Color.black);
		tex.Apply();
		fade.GetComponent<GUITexture>().texture = tex;
		float alpha = 0f;
		while(alpha < 1) {
			// Alpha rises by deltaTime/2 each frame, so the fade takes about 2 s of scaled time,
			// for example about 120 frames at 60 fps. While TimeAndRise holds timeScale at 0.5,
			// the fade takes about 4 real seconds.
			alpha += Time.deltaTime / 2;
			Color c = fade.GetComponent<GUITexture>().color;
			c.a = alpha;
			fade.GetComponent<GUITexture>().color = c;
			yield return 0;
		}

		// reset movement
		string deathtext = "Death";
		// An ad needs more than 45 s of game time since the last one. With TimeSinceAd at 0, a
		// death at 50 s shows an ad, while a later death at 80 s (30 s after it) does not.
		if (Time.time - TimeSinceAd > 45 && DBUIScript.showAdsVersion && DBUIScript.DBA != 1 && UnityEngine.Advertisements.Advertisement.isReady()){
			UnityEngine.Advertisements.Advertisement.Show();
			TimeSinceAd = Time.time;
			deathtext = "DeathAd";
		}
		// DBA == 1 blocks the ad above and replaces the event label.
		if (DBUIScript.DBA == 1) {
			deathtext = "DeathPurchased";
		}
		StartCoroutine(PosliData(deathtext));
		// Velocities are cleared both before and after the teleport, so the ball arrives at rest.
		GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
		GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 0f);
		this.gameObject.transform.position = latestCheckpoint;
		// The flag is cleared before the fade back in, so hitting deathground during the fade-in
		// starts a new DieAndRise.
		dieAndRise = false;
		GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
		GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 0f);

		while(alpha > 0) {
			alpha -= Time.deltaTime / 2;
			Color c = fade.GetComponent<GUITexture>().color;
			// The last step can push alpha below zero, so it is clamped for the colour.
			c.a = Mathf.Max(alpha, 0);
			fade.GetComponent<GUITexture>().color = c;
			yield return 0;
		}
		Destroy(fade);

		// Dying and the Playing state are restored only once the screen is fully clear.
		DBUIScript.dying = false;
		DBUIScript.gameState = "Playing";
	}

	IEnumerator TimeAndRise() {
		timeAndRise = true;
		if (timeAudio)
			timeAudio.Play ();
		// Half speed for 5 s of game time.
		Time.timeScale = 0.5f;
		// WaitForSeconds counts scaled time, so at 0.5 this waits about 10 real seconds.
		yield return new WaitForSeconds(5);
		Time.timeScale = 1f;
		timeAndRise = false;
	}

	/// <summary>
	/// deviceID and controlType come from PlayerPrefs, and they read as an empty string and 0 when
	/// never saved.
	/// </summary>
	public IEnumerator PosliData(string object_name) {
		string deviceID = PlayerPrefs.GetString ("deviceID");
		int controlType = PlayerPrefs.GetInt ("controlType");
		
		string urlwrite2 = string.Empty;
		// Without DBUIScript the URL stays empty, because the build number and DBA come from it.
		if (DBUIScript) {
			// The time is rounded to whole seconds since level load, so 12.6 becomes 13.
			urlwrite2 = "http://www.game-stats.example/update2.php?" + 
				"time=" + Mathf.Round (Time.timeSinceLevelLoad) +
				"&deviceID=" + deviceID +
				"&level=" + Application.loadedLevel +
				"&control=" + controlType +
				"&object=" + object_name +
				"&buildVersionNumber=" + DBUIScript.thisGameBuild +
				"&levelName=" + Application.loadedLevelName +
				"&DBA=" + DBUIScript.DBA;
		}
		print(urlwrite2);
		WWW www = new WWW(urlwrite2);
		// Waits for the request to finish, and the response is not read.
		yield return www;
	}
	/// <summary>
	/// Starts PosliData as a coroutine on this component, for callers that use a plain method call.
	/// </summary>
	public void PosliData2(string retez){
		StartCoroutine(PosliData(retez));
	}
	public void SetNewBall (){
		int activeBall;
		// The default is 1 (orange) when no shop ball is saved, and values outside 1 to 4 leave
		// the light colours unchanged.
		if (PlayerPrefs.HasKey ("activeshopball")) {
			activeBall= PlayerPrefs.GetInt ("activeshopball");
		}
		else {
			activeBall=1;
		}

		// 1 - orange
		// 2 - blue
		// 3 - cyan
		// 4 - green

		Color ColorOrange = new Color (255f/255f,111f/255f,0f/255f,255f/255f); 
		// Each component is a byte divided by 255, so blue is (0, 0.28, 1, 1).
		Color ColorBlue = new Color (0f/255f,71f/255f,255f/255f,255f/255f); 
		Color ColorCyan = new Color (0f/255f,160f/255f,255f/255f,255f/255f); 
		Color ColorGreen = new Color (62f/255f,255f/255f,0f/255f,255f/255f); 

					if (activeBall ==1) { //oranzova
							light1.color = ColorOrange;
							light2.color = ColorOrange;
							light3.color = ColorOrange;
							light4.color = ColorOrange;
							light5.color = ColorOrange;
							light6.color = ColorOrange;
					}
		
					if (activeBall == 2) { //modra
							light1.color = ColorBlue;
							light2.color = ColorBlue;
							light3.color = ColorBlue;
							light4.color = ColorBlue;
							light5.color = ColorBlue;
							light6.color = ColorBlue;
					}
					if (activeBall == 3) { //azurova
							light1.color = ColorCyan;
							light2.color = ColorCyan;
							light3.color = ColorCyan;
							light4.color = ColorCyan;
							light5.color = ColorCyan;
							light6.color = ColorCyan;
					}
					if (activeBall == 4) { //zelena
							light1.color = ColorGreen;
							light2.color = ColorGreen;
							light3.color = ColorGreen;
							light4.color = ColorGreen;
							light5.color = ColorGreen;
							light6.color = ColorGreen;
					}
		}
}
