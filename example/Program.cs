// The example program plays the Unity player's part on the stand-in engine (stubs/): it builds each
// scene's objects in code, runs the frames, and turns the commands typed on standard input into
// touches, key presses and the ball's contacts. README.md lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public static class Scenes {
	// The build order, as LoadLevel by index counts it.
	public static string[] names = { "level0", "level1", "level2", "level3", "level4", "level1e", "level2e", "level3e", "level4e",
		"level1h", "level2h", "level3h", "level4h", "level1i", "level2i", "level3i", "level4i" };

	/// <summary>
	/// Engine.Load calls this while the engine is not running, so the components added here wake
	/// only after it returns, with all their fields filled.
	/// </summary>
	public static void Build (string scene) {
		DBUI ui = new GameObject("DBUI").AddComponent<DBUI>();
		ui.thisGameBuild = 1025;
		ui.showAdsVersion = true;
		foreach (FieldInfo f in typeof(DBUI).GetFields()) {
			if (f.FieldType == typeof(GameObject) && f.Name != "lastMenu") {
				GameObject canvas = new GameObject(f.Name);
				// Only pausecanvas starts active; GameObject.Find skips the others, so the open
				// and close commands look them up in Engine.objects.
				canvas.SetActive(f.Name == "pausecanvas");
				f.SetValue(ui, canvas);
			}
			if (f.FieldType == typeof(Text)) {
				f.SetValue(ui, new GameObject(f.Name).AddComponent<Text>());
			}
		}
		ui.lastMenu = ui.mainmenucanvas;
		foreach (string name in new[] { "CompletedEasy", "CompletedNormal", "CompletedHard", "CompletedInsane" }) {
			GameObject button = new GameObject(name);
			// Parented under the level-difficulty canvas, these buttons wake only once that canvas
			// is opened.
			button.transform.parent = ui.leveldifficultycanvas.transform;
			button.AddComponent<Image>();
			button.AddComponent<CompletedButton>();
		}

		GameObject ball = new GameObject("aPlayer");
		ball.AddComponent<movement>();
		ball.AddComponent<Fighter>().health = 10;
		DBPlayer player = ball.AddComponent<DBPlayer>();
		foreach (FieldInfo f in typeof(DBPlayer).GetFields()) {
			if (f.FieldType == typeof(Light)) {
				f.SetValue(player, new GameObject(f.Name).AddComponent<Light>());
			}
			if (f.FieldType == typeof(GameObject)) {
				// Each GameObject field carries a Renderer, whose material colour show prints
				// among the LEDs.
				f.SetValue(player, new GameObject(f.Name).AddComponent<Renderer>().gameObject);
			}
			if (f.FieldType == typeof(Texture)) {
				f.SetValue(player, new Texture { name = f.Name });
			}
		}
		ball.AddComponent<Rigidbody>();
		for (int i = 0; i < 3; i++) {
			ball.AddComponent<AudioSource>();
		}

		new GameObject("LoadingLevel").AddComponent<Text>();
		new GameObject("FaderPanel").AddComponent<Image>();
		GameObject cam = new GameObject("Main Camera");
		// The tag lets Camera.main find this camera, which the effect command and each frame's
		// OnRenderImage need.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		if (scene == "level0") {
			new GameObject("LevelOneLauncher").AddComponent<LevelOneLauncher>();
		}
	}
}

public static class Program {
	public static void Main () {
		// Start loads level0, and this frame runs its scripts' Start before any command is read;
		// input ends at end of file or when Application.Quit sets Engine.quit.
		Engine.Start(Scenes.names, Scenes.Build);
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	public static T Find<T> (string name) where T : class {
		GameObject o = GameObject.Find(name);
		// Only active objects are found; no match gives null.
		return o ? o.GetComponent<T>() : null;
	}

	static float F (string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// Runs one command, then the frames it needs.
	public static void Run (string line) {
		// A blank line becomes the empty command and is reported as unknown; a command short of
		// its arguments throws IndexOutOfRangeException, which nothing here catches.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject ball = GameObject.Find("aPlayer");
		switch (w.Length == 0 ? "" : w[0]) {
		case "tap":
			if (w[1] == "RemoveAdsPurchaseCompleted") {
				Console.WriteLine("refused: only the store calls " + w[1]);
				return;
			}
			// Engine.Call drops the integer for a method without parameters and does nothing for a
			// name DBUI lacks.
			Engine.Call(Find<DBUI>("DBUI"), w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
			break;
		case "open":
		case "close":
			// Opening an object wakes the scripts under it; a name that matches nothing throws
			// NullReferenceException.
			Engine.objects.Find(o => o.name == w[1]).SetActive(w[0] == "open");
			break;
		case "key":
			// Escape and a click last one frame, as Frame clears both after OnGUI.
			Engine.keys.Add(KeyCode.Escape);
			break;
		case "stick":
			CrossPlatformInputManager.SetAxis("Horizontal", F(w[1]));
			CrossPlatformInputManager.SetAxis("Vertical", F(w[2]));
			break;
		case "click":
			Engine.click = new Vector2(F(w[1]), F(w[2]));
			break;
		case "enter":
		case "exit":
			// n indexes the optional name: 5 after three coordinates, else 2. 'enter zone 1 0 2'
			// makes a trigger named zone at (1, 0, 2); 'enter zone 1 0' has only four words, so
			// the trigger is named 1 and placed at the ball.
			int n = w.Length > 4 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? 5 : 2;
			Vector3 at = n == 5 ? new Vector3(F(w[2]), F(w[3]), F(w[4])) : ball.transform.position;
			GameObject trigger = new GameObject(w.Length > n ? w[n] : w[1]);
			trigger.tag = w[1];
			trigger.transform.position = at;
			if (w[1] == "boosterzona") {
				trigger.AddComponent<Booster>().vitr = at;
				trigger.transform.position = ball.transform.position;
			}
			if (w[1] == "camerarangeghost") {
				// An x of 250.7 gives a range of 250.
				trigger.AddComponent<CameraSetRenderDistance>().cameraRange = (int)at.x;
			}
			// Each script on the ball gets the message with the new Collider, and the trigger
			// object stays in the scene afterwards.
			ball.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", trigger.AddComponent<Collider>());
			break;
		case "mob":
			GameObject m = new GameObject("Mob");
			m.transform.position = new Vector3(F(w[1]), F(w[2]), F(w[3]));
			m.AddComponent<Rigidbody>();
			m.AddComponent<NavMeshAgent>();
			Animation anim = m.AddComponent<Animation>();
			// Mob wakes inside this AddComponent, before the fields below are set; its Start comes
			// with the frame at the end of this command. Each clip lasts one second and goes by
			// the name of the field it fills.
			Mob mob = m.AddComponent<Mob>();
			mob.controller = m.AddComponent<CharacterController>();
			mob.DBPlayer = ball;
			mob.rangeFollow = 10f;
			mob.rangeAttack = 2f;
			mob.speed = 3f;
			mob.attackSpeed = 1f;
			mob.waitAfterAttack = 2f;
			mob.maxHealth = 10;
			mob.damage = 1;
			foreach (string clip in new[] { "attackClip", "run", "idle", "die" }) {
				AnimationClip c = new AnimationClip { name = clip, length = 1f };
				anim.AddClip(c, clip);
				typeof(Mob).GetField(clip).SetValue(mob, c);
			}
			break;
		case "hit":
			// Acts on the first active object named Mob and throws NullReferenceException when
			// there is none.
			Find<Mob>("Mob").getHit(double.Parse(w[1], CultureInfo.InvariantCulture));
			break;
		case "stun":
			Find<Mob>("Mob").getStun(int.Parse(w[1]));
			break;
		case "effect":
			if (w[1] == "twirl") {
				Camera.main.gameObject.AddComponent<Twirl>();
			} else {
				Camera.main.gameObject.AddComponent<Vortex>();
			}
			break;
		case "wait":
			// Runs round(seconds / 0.02) frames and no extra one: 'wait 1' runs 50, 'wait 0.005'
			// none.
			Engine.Run(F(w[1]));
			return;
		case "show":
			Show();
			return;
		default:
			Console.WriteLine("unknown command: " + line);
			return;
		}
		// Every other command ends with exactly one frame.
		Engine.Frame();
	}

	static void Show () {
		DBUI ui = Find<DBUI>("DBUI");
		DBPlayer p = Find<DBPlayer>("aPlayer");
		Rigidbody rb = Find<Rigidbody>("aPlayer");
		Console.WriteLine("scene " + Application.loadedLevelName + ", gameState " + ui.gameState + ", paused " + ui.paused + ", timeScale " + Time.timeScale);
		Console.WriteLine("canvases: " + string.Join(" ", typeof(DBUI).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "lastMenu" && ((GameObject)f.GetValue(ui)).activeSelf).Select(f => f.Name)));
		foreach (GameObject o in Engine.objects) {
			if (o.GetComponent<Text>()) {
				Console.WriteLine("text " + o.name + ": " + o.GetComponent<Text>().text.Replace("\n", " / "));
			}
			if (o.GetComponent<CompletedButton>()) {
				Console.WriteLine("button " + o.name + ": " + o.GetComponent<Image>().color);
			}
			if (o.GetComponent<Mob>()) {
				Mob mob = o.GetComponent<Mob>();
				Console.WriteLine("enemy: " + mob.mobStatus + ", health " + mob.health + ", at " + o.transform.position);
			}
			foreach (ImageEffectBase effect in o.GetComponents<ImageEffectBase>()) {
				Console.WriteLine("effect " + effect.GetType().Name + ": " + string.Join(", ", effect.material.values));
			}
		}
		Console.WriteLine("ball at " + p.transform.position + ", velocity " + rb.velocity + ", checkpoint " + p.latestCheckpoint + ", wind " + p.aktualniVitr + ", health " + p.GetComponent<Fighter>().health);
		Console.WriteLine("lights " + p.light1.color + "; LEDs " + string.Join(", ", typeof(DBPlayer).GetFields().Where(f => f.FieldType == typeof(GameObject))
			.Select(f => f.Name + " " + ((GameObject)f.GetValue(p)).GetComponent<Renderer>().material.color)));
		Console.WriteLine("camera far clip " + Camera.main.farClipPlane);
		// Frame empties this list just before sending OnGUI, so it holds what the last frame drew.
		foreach (string drawn in Engine.drawn) {
			Console.WriteLine("GUI " + drawn);
		}
	}
}
