// The start: plays the engine's part for the game's scripts. It builds the four scenes in code by the
// numbers the scripts load (0 main menu, 1 track selection, 2 driving, 3 paint), loads scene 0, then runs
// the commands of standard input, one a line, until the input ends or the game quits (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Reset clears the scene, prefs and input and registers Build as the scene builder, and
	/// Load(0) builds the main menu and runs its Start methods before the first command. Exceptions
	/// thrown inside script methods are caught and printed by Engine.Call. Only a command's own
	/// errors reach the catch here, such as a missing word, a bad number, an unknown enum name or a
	/// name Find doesn't know, and the loop then goes on.
	/// </summary>
	public static void Main () {
		Engine.Reset(Build);
		Engine.Load(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try { Run(words); }
			catch (Exception e) { Console.WriteLine("cannot run '" + line + "': " + e.Message); }
		}
	}

	// Every command but show, prefs, pref and platform is followed by one frame.
	static void Run (string[] w) {
		switch (w[0]) {
		case "platform": Application.platform = Enum.Parse<RuntimePlatform>(w[1]); return;
		case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); return;
		case "prefs":
			foreach (var pref in PlayerPrefs.saved) Console.WriteLine(pref.Key + "=" + pref.Value);
			return;
		case "show": Show(w[1]); return;
		// The list is copied first, so objects that a handler creates or deactivates don't change
		// this round. The optional whole number is passed as the message value, else null, and
		// Engine.Call hands it only to methods that take a parameter.
		case "tap":
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy).ToList())
				o.SendMessage(w[1], w.Length > 2 ? (object)int.Parse(w[2]) : null);
			break;
		// The mouse and a single Began touch go down together at the object's point. The next
		// Frame turns mouseDown off and the touch to Stationary, so the press is new for one frame
		// only.
		case "press":
			Vector3 at = Pointer(w[1]);
			Input.mousePosition = at;
			Input.mouseHeld = Input.mouseDown = true;
			Input.touches = new[] { new Touch { position = new Vector2(at.x, at.y), phase = TouchPhase.Began } };
			break;
		// A name moves the pointer before letting go. The touch is Ended for this one frame, and
		// Frame then removes it.
		case "release":
			if (w.Length > 1) Input.mousePosition = Pointer(w[1]);
			Input.mouseHeld = false;
			Input.mouseUp = true;
			if (Input.touchCount > 0) Input.touches[0].phase = TouchPhase.Ended;
			break;
		case "key": Input.key = Enum.Parse<KeyCode>(w[1]); break;
		// Only the x axis is set; y and z are zeroed.
		case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
		case "move": Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
		// If the second object has no Collider, null is sent. If either name is unknown, Find
		// gives null and the command fails in Main's catch.
		case "trigger": Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).collider); break;
		case "untrigger": Find(w[1]).SendMessage("OnTriggerExit", Find(w[2]).collider); break;
		case "collide": Find(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Find(w[2]) }); break;
		case "wait":
			// Together with the Frame at the end of Run, this makes round(seconds / 0.02) frames
			// in all, with a minimum of one. For "wait 1" that is 49 here plus 1, so 50. For "wait
			// 0" the loop is skipped, and one frame still runs.
			for (int i = 1; i < Math.Round(Number(w[1]) / Engine.frameTime); i++) Frame();
			break;
		default: Console.WriteLine("unknown command " + w[0]); return;
		}
		Frame();
	}

	// Presses and keys last one frame; a held touch is stationary, a released one goes.
	static void Frame () {
		// Engine.Frame runs first, so scripts see this command's input during the frame; only
		// after it are the one-frame flags cleared.
		Engine.Frame();
		Input.mouseDown = Input.mouseUp = false;
		Input.key = KeyCode.None;
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended) Input.touches = new Touch[0];
		else if (Input.touchCount > 0) Input.touches[0].phase = TouchPhase.Stationary;
	}

	// The pointer's screen position over the object, as the HUD camera sees it.
	static Vector3 Pointer (string name) {
		// The hcamera sits at x 1000 in the driving scene, so the Gas pedal at (1002, 0, 5) gives
		// the pointer (2, 0, 5). Camera.ScreenPointToRay on hcamera adds that position back and
		// casts along z into the pedal box. Scenes without hcamera use the world position as it
		// is.
		GameObject hud = Find("hcamera");
		return Find(name).transform.position - (hud == null ? Vector3.zero : hud.transform.position);
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The active object of that name, else an inactive one.
	static GameObject Find (string name) { return GameObject.Find(name) ?? Engine.objects.Find(o => o.name == name); }

	/// <summary>
	/// Reflection lists only public instance fields, not properties, for each component.
	/// </summary>
	static void Show (string name) {
		GameObject o = Find(name);
		if (o == null) {
			Console.WriteLine(name + " not found");
			return;
		}
		Transform t = o.transform;
		string children = string.Join(" ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));
		Console.WriteLine(name + (o.activeInHierarchy ? " active " : " inactive ") + t.position + " scale " + t.localScale
			+ " angles " + t.eulerAngles + (children == "" ? "" : " children: " + children));
		foreach (Component c in o.GetComponents<Component>())
			Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Select(f => " " + f.Name + "=" + Text(f.GetValue(c)))));
	}

	static string Text (object value) {
		// Floats are shown with at most three decimals; arrays are bracketed with their items
		// formatted recursively.
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is Array) return "[" + string.Join(" ", ((Array)value).Cast<object>().Select(Text)) + "]";
		return value == null ? "null" : value.ToString();
	}

	/// <summary>
	/// The parent is set first, so x, y and z are local to it. The parent setter keeps the world
	/// position, and the next line then overwrites the local one.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true) {
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// The collider is a cube of edge size around the root object. Raycasts use it, and it is what
	/// the trigger commands pass.
	/// </summary>
	static GameObject Box (string name, float x, float y, float z, float size, bool active = true) {
		GameObject o = Make(name, null, x, y, z, active);
		o.AddComponent<Collider>().size = Vector3.one * size;
		return o;
	}

	static GameObject Cam (string name, GameObject parent = null, bool active = true, float x = 0) {
		GameObject o = Make(name, parent, x, 0, 0, active);
		o.AddComponent<Camera>();
		return o;
	}

	static void MakeAll (string names, GameObject parent = null) {
		foreach (string name in names.Split(' ')) Make(name, parent);
	}

	/// <summary>
	/// This gives name1 to name10, for example Level1 to Level10.
	/// </summary>
	static GameObject[] Numbered (string name, bool active) {
		return Enumerable.Range(1, 10).Select(i => Make(name + i, null, 0, 0, 0, active)).ToArray();
	}

	/// <summary>
	/// Engine.Load calls this after the old scene's objects are gone. A scene number other than 0
	/// to 3 builds nothing.
	/// </summary>
	static void Build (int scene) {
		if (scene == 0) {
			Make("MainMenu").AddComponent<MainMenuScript>();
			MakeAll("ModeSelect HelpScreen ExitDialog RateUs RestoreBtn NewUpdate");
		}
		else if (scene == 1) {
			SelectionScript selection = Make("Selection").AddComponent<SelectionScript>();
			selection.collection = new tk2dSpriteCollectionData { name = "LevelSprites", spriteNames = new[] { "level_lock" } };
			Make("BackLoading");
			Numbered("LevelPre", true);
			// Track i is placed at x = i, so the ten tracks lie apart along x.
			for (int i = 1; i <= 10; i++) Make("Track" + i, null, i, 0, 0);
		}
		else if (scene == 2) Driving();
		else if (scene == 3) Make("CarColor").AddComponent<CarColor>();
	}

	static void Driving () {
		// The fields set below are in place before Engine.Load runs StartNew, so Controlls' Start
		// already sees them.
		Controlls game = Make("Controlls").AddComponent<Controlls>();
		MakeAll("SettingDialog TimerTxt Level Manual LevelCar TruckAni ResettingObject LoadingNextLevel BankPin MallPin ParkPin PoliceStationPin Gear_Base");
		MakeAll("GameOverText WinText PauseText ResumeBtn NextButton RestartBtn MainMenuBtn", Make("DialogBox"));
		Make("HelpDialog1", null, -8, 0, 6);
		Make("HelpScreen", null, -8, 0, 6);
		foreach (string name in "FuelSound GameOverSound WinSound".Split(' ')) Make(name).AddComponent<AudioSource>();
		Numbered("LevelPre", true);
		game.LevelsArry = Numbered("Level", true);
		game.LevelCars = Numbered("LevelCar", false);
		game.AniCars = Numbered("AniCar", false);
		game.MainCamera = Make("Main_Camera");
		game.cameraArray = new[] { Cam("Camera1", game.MainCamera), Cam("Camera2", game.MainCamera) };
		// With Camera2 disabled, Camera.allCameras includes Camera1 but not Camera2.
		game.cameraArray[1].camera.enabled = false;
		game.AnimationCamera = Cam("AnimationCamera", null, false);
		game.MapCam = Cam("MapCam");
		// This puts the HUD camera at x 1000, far from the world, so its forward rays reach only
		// the pedal boxes at x 998 to 1002.
		game.camera2d = Cam("hcamera", null, true, 1000);
		game.GameoverBar = Make("GameoverBar", null, 0, 0, 0, false);
		Box("StopPoint", 0, 0, 50, 10);
		Box("FinishPoint", 0, 0, 100, 10);
		Box("Building1", 30, 0, 0, 10);
		Make("LoadingNext").AddComponent<LoadingNextLevel>();
		Make("LevelPins").AddComponent<LevelPins>();
		Make("FreeAds").AddComponent<FreeAds>();

		// The truck, and its pedals in front of the HUD camera.
		GameObject player = Box("Player", 0, 0, 0, 2);
		player.AddComponent<Rigidbody>().mass = 1000;
		CarController car = player.AddComponent<CarController>();
		car.controlls = game;
		// The wheels and tyre fields share one array in FL, FR, RL, RR order. frdisks then takes
		// the two front wheels.
		car.wheels = car.tyre = new[] { "WheelFL -1 1.5", "WheelFR 1 1.5", "WheelRL -1 -1.5", "WheelRR 1 -1.5" }.Select(wheel => {
			string[] w = wheel.Split(' ');
			GameObject o = Make(w[0], player, Number(w[1]), 0, Number(w[2]));
			o.AddComponent<WheelCollider>();
			return o.transform;
		}).ToArray();
		car.frdisks = car.wheels.Take(2).ToArray();
		car.lights = Make("Lights", player, 0, 0, 0, false);
		// The unit boxes at x 998, 1000 and 1002 don't overlap. For example, a ray at x 998 hits
		// only Break, which spans 997.5 to 998.5.
		Box("Break", 998, 0, 5, 1);
		Box("Gas", 1002, 0, 5, 1);
		Box("Gearlevel", 1000, 0, 5, 1).AddComponent<Animation>();

		GameObject traffic = Make("TrafficCar", null, 0, 0, -20);
		traffic.AddComponent<Rigidbody>();
		waypoints route = traffic.AddComponent<waypoints>();
		// Only the first waypoint is active; the other two are inactive boxes.
		route.target = new[] { Box("Waypoint1", 20, 0, -20, 2), Box("Waypoint2", 20, 0, 20, 2, false), Box("Waypoint3", -20, 0, 20, 2, false) }
			.Select(o => o.transform).ToArray();
		route.Wheelmesh = new Transform[0];

		MovePopulation walker = Make("Pedestrian", null, -10, 0, 0).AddComponent<MovePopulation>();
		walker.destPoint = Make("PedestrianDest", null, -10, 0, 10);
		walker.time = 2;
		MakeAll("Post1 Post2 Post3", Make("Hurdle1"));
		MakeAll("Post1 Post2", Make("Hurdle2"));
		// GameObject.Find sees only active objects, and both hurdles are active at this point.
		GameObject.Find("Hurdle1").AddComponent<Hurdles>();
		GameObject.Find("Hurdle2").AddComponent<Hurdles>();
		GameObject billboard = Make("Billboard");
		billboard.AddComponent<Renderer>();
		billboard.AddComponent<ChangeTexture>().texNew = new Texture { name = "texNew" };
	}
}
