// The example host: it does the engine's part for the scripts in src/ and no more. It builds one
// scene as the scenes would wire it (art is a blank placeholder with a name), then runs a frame for
// each command read from standard input. The commands are listed in README.md.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static fields keep the components that Show reads back. Build must run before Run or Show, and
/// each new Build replaces them with the new scene's objects.
/// </summary>
public static class Example {
	private static CarController carController;
	private static BikeController bike;
	private static Crack crack;
	private static CarStop carStop;
	private static GUITexture brakeButton;
	private static Animation carAnimation;
	private static Camera[] cameras;

	/// <summary>
	/// Reads commands until standard input ends, which is when ReadLine gives null.
	/// </summary>
	public static void Main () {
		Build();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Build () {
		// String concatenation in Show formats floats with the current culture, so this makes them
		// print with a dot, the same form that Number parses.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Clears objects, axes, buttons and waiting coroutines, so a second Build (each test calls
		// it) starts from an empty scene.
		Engine.Load();

		GameObject car = new GameObject("car");
		car.AddComponent<Rigidbody>();
		CarController c = carController = car.AddComponent<CarController>();
		car.AddComponent<CarEngine>();
		c.car = car;
		c.FrontLeftWheel = Child("frontleft", car).AddComponent<WheelCollider>();
		c.FrontRightWheel = Child("frontright", car).AddComponent<WheelCollider>();
		c.BackLeftWheel = Child("backleft", car).AddComponent<WheelCollider>();
		c.BackRightWheel = Child("backright", car).AddComponent<WheelCollider>();
		c.carbody = Child("body", car);
		// The controller and the body's renderer get the very same array, so a change to one of
		// its elements is seen by both. Index 1 (paint) is the material whose colour Show prints
		// as body.
		c.sharedMaterials = c.carbody.AddComponent<Renderer>().sharedMaterials = new[] { Art<Material>("chrome"), Art<Material>("paint") };
		c.carlights = Child("lights", car);
		c.carlights.AddComponent<Renderer>();
		c.carlights.AddComponent<ChangeLight>().materials = new[] { Art<Material>("light1"), Art<Material>("light2"), Art<Material>("light3") };
		c.carcamera = new GameObject("carcamera");
		// The car sits at the origin, so the camera starts 2 up and 6 behind it. CarCamera.Start,
		// run on the first frame, stores that (0, 2, -6) difference as its follow offset.
		c.carcamera.transform.position = new Vector3(0, 2, -6);
		c.carcamera.AddComponent<Camera>();
		c.carcamera.AddComponent<CarCamera>().target = car.transform;
		c.background = Art<Texture>("background");
		// One empty GUIStyle object serves all three style fields.
		c.stylefont1 = c.stylefont2 = c.stylearea = new GUIStyle();
		c.white = new Color(1, 1, 1);
		c.magenta = new Color(1, 0, 1);
		c.blue = new Color(0, 0, 1);
		c.cyan = new Color(0, 1, 1);
		c.black = new Color(0, 0, 0);
		c.green = new Color(0, 1, 0);
		c.yellow = new Color(1, 1, 0);
		c.orange = new Color(1, 0.5f, 0);
		c.red = new Color(1, 0, 0);
		c.grey = new Color(0.5f, 0.5f, 0.5f);

		GameObject b = new GameObject("bike");
		bike = b.AddComponent<BikeController>();
		bike.frame = Child("frame", b).transform;
		bike.frontFork = Child("frontfork", b).transform;
		bike.rearCarriage = Child("rearcarriage", b).transform;
		// The front wheel hangs under the fork, and the rear wheel under the bike object itself.
		bike.frontWheel = WheelModel("frontwheel", bike.frontFork.gameObject, 0.7f);
		bike.rearWheel = WheelModel("rearwheel", b, 0.75f);
		bike.col = Child("col", bike.frame.gameObject).transform;
		// col gets a Renderer for the controller to switch. The tests expect it disabled after
		// start, together with a convex MeshCollider.
		bike.col.gameObject.AddComponent<Renderer>();

		GameObject boat = new GameObject("boat");
		boat.AddComponent<Rigidbody>();
		boat.AddComponent<AudioSource>();
		crack = boat.AddComponent<Crack>();
		crack.Boat = boat;
		crack.myParticles = Child("particles", boat).AddComponent<ParticleSystem>();
		crack.BrokenEffect = Child("brokeneffect", boat);
		crack.StoneFirst = new GameObject("stone1");
		crack.StoneSecond = new GameObject("stone2");
		crack.CrackSound = Art<AudioClip>("crack");
		crack.NoSound = Art<AudioClip>("nosound");
		boat.AddComponent<Man>();
		carStop = boat.AddComponent<CarStop>();
		carStop.Walks = Child("walks", boat);
		// The animated car model is a root object of its own, not a child of the boat. Its
		// Animation holds only the CarAn state, which Show prints as carAnSpeed.
		GameObject model = new GameObject("carmodel");
		carAnimation = model.AddComponent<Animation>();
		carAnimation.AddClip(Art<AnimationClip>("CarAn"), "CarAn");
		model.AddComponent<AudioSource>();
		model.AddComponent<CrackAn>().CollectSound = Art<AudioClip>("collect");
		model.AddComponent<CarAnFast>();
		// Six cameras, in a fixed order: CamChange gets the first five, and index 5 is deadcamera.
		cameras = new[] { "camera1", "camera2", "camera3", "camera4", "camera5", "deadcamera" }
			.Select(name => new GameObject(name).AddComponent<Camera>()).ToArray();
		// Only camera1 starts enabled. DeadCam turns deadcamera on once ShotShock is set.
		foreach (Camera k in cameras.Skip(1)) k.enabled = false;
		cameras[5].gameObject.AddComponent<DeadCam>();
		// Each inset is 100 by 100 pixels at y 0, so brake covers x 0 to 99, camerabutton 100 to
		// 199 and pause 200 to 299. The tests touch at x 50, 150 and 250.
		brakeButton = Button("brake", 0);
		brakeButton.gameObject.AddComponent<Brake>().StopButton = brakeButton;
		BrakeChange look = brakeButton.gameObject.AddComponent<BrakeChange>();
		look.ReleasedTexture = Art<Texture2D>("released");
		look.PressedTexture = Art<Texture2D>("pressed");
		GUITexture camButton = Button("camerabutton", 100);
		CamChange change = camButton.gameObject.AddComponent<CamChange>();
		change.StopButton = camButton;
		change.camera1 = cameras[0];
		change.camera2 = cameras[1];
		change.camera3 = cameras[2];
		change.camera4 = cameras[3];
		change.camera5 = cameras[4];
		GUITexture pause = Button("pause", 200);
		pause.gameObject.AddComponent<GameButton>().PauseButton = pause;
		GameObject game = new GameObject("game");
		game.AddComponent<GameStart>();
		game.AddComponent<Hbar>();

		// The scene has started before the user's first command.
		Engine.Frame();
	}

	/// <summary>
	/// Gives a fresh placeholder of the asset type with only its name set. Printed lines and Show
	/// identify assets by that name, for example brakeTexture=pressed or PlayOneShot crack.
	/// </summary>
	private static T Art<T> (string name) where T : UnityEngine.Object, new() {
		return new T { name = name };
	}

	private static GameObject Child (string name, GameObject parent) {
		GameObject o = new GameObject(name);
		// The parent setter keeps the world position. Both objects are at the origin, so the
		// child's local position stays zero.
		o.transform.parent = parent.transform;
		return o;
	}

	private static Transform WheelModel (string name, GameObject parent, float size) {
		GameObject o = Child(name, parent);
		// Only the mesh bounds are set: 0.2 across, with the given size in height and depth. The
		// tests expect wheel radii of half those sizes, 0.35 and 0.375.
		o.AddComponent<MeshFilter>().mesh = new Mesh { name = name, bounds = new Bounds { size = new Vector3(0.2f, size, size) } };
		return o.transform;
	}

	private static GUITexture Button (string name, float x) {
		GUITexture t = new GameObject(name).AddComponent<GUITexture>();
		t.pixelInset = new Rect(x, 0, 100, 100);
		return t;
	}

	// Runs one command line: input commands run one frame, wait runs frames, show runs none.
	public static void Run (string line) {
		// Runs of spaces are dropped, so an empty line gives no words and falls to the default
		// case.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length == 0 ? "" : w[0]) {
				case "key": Engine.Key(w[1]); break;
				case "axis": Engine.Axis(w[1], Number(w[2])); break;
				case "button": Engine.Button(w[1], w[2] == "1"); break;
				case "touch": Engine.Touch(Number(w[1]), Number(w[2]), TouchPhase.Began); break;
				case "lift": Engine.Touch(Number(w[1]), Number(w[2]), TouchPhase.Ended); break;
				case "click": Engine.Click(Number(w[1]), Number(w[2])); break;
				// The text is cut from the raw line after "type " (5 characters), so its own
				// spacing survives. For example, "type /mode drift" types "/mode drift", and a
				// bare "type" types empty text.
				case "type": Engine.Type(line.Length > 5 ? line.Substring(5) : ""); break;
				case "velocity": Find(w[1]).rigidbody.velocity = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
				case "collide":
					GameObject hitter = Find(w[1]);
					// The other body is a new object on layer w[2]. The relative speed w[3] goes
					// on x only, and the single contact sits at the hitter's position with an
					// upward normal. For example, "collide car 8 5" is a hit from layer 8 at speed
					// 5.
					Engine.Send(hitter, "OnCollisionEnter", new Collision { gameObject = new GameObject { layer = int.Parse(w[2]) }, relativeVelocity = new Vector3(Number(w[3]), 0, 0),
						contacts = new[] { new ContactPoint { point = hitter.transform.position, normal = Vector3.up } } });
					break;
				case "enter":
					// The trigger partner is a fresh object carrying only the tag from the
					// command. For example, "enter boat finish" gives Man a collider tagged
					// finish.
					GameObject other = new GameObject { tag = w[2] };
					Engine.Send(Find(w[1]), "OnTriggerEnter", other.AddComponent<Collider>());
					break;
				case "wait":
					// Each frame is 0.02 s, so the seconds become a frame count: wait 0.1 runs 5
					// frames, wait 3.1 runs 155, and 0.01 or less runs none. The return skips the
					// single frame at the end.
					for (int n = (int)Math.Round(Number(w[1]) / 0.02); n > 0; n--)
						Engine.Frame();
					return;
				case "show": Show(); return;
				default: throw new FormatException();
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Console.WriteLine("unknown command: " + line);
			return;
		}
		// Engine.Frame clears keys, touches, the click and typed text after OnGUI, so each such
		// input is read by this one frame only. Axes and buttons stay until changed.
		Engine.Frame();
	}

	private static float Number (string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static GameObject Find (string name) {
		// Matches by name in creation order, so the first object wins when names repeat. A miss is
		// null, and the implicit bool test turns it into the ArgumentException that Run reports.
		GameObject o = Engine.Objects.Find(g => g.name == name);
		if (!o) throw new ArgumentException(name);
		return o;
	}

	private static string OnOff (bool on) {
		return on ? "on" : "off";
	}

	/// <summary>
	/// Prints spring, damper, target position and sideways extremum, each prefixed by the wheel
	/// key, for example " frontleft.spring=5500". The mode test picks these up with its "left."
	/// pattern.
	/// </summary>
	private static string Wheel (string key, WheelCollider wheel) {
		return " " + key + ".spring=" + wheel.suspensionSpring.spring + " " + key + ".damper=" + wheel.suspensionSpring.damper
			+ " " + key + ".targetPosition=" + wheel.suspensionSpring.targetPosition + " " + key + ".sideways=" + wheel.sidewaysFriction.extremumValue;
	}

	private static void Show () {
		CarController c = carController;
		// The area part appears only if OnGUI drew a TextArea in the last frame. Labels follow in
		// the order they were drawn.
		Console.WriteLine("gui:" + (Engine.TextArea == null ? "" : " area=\"" + Engine.TextArea + "\"") + string.Concat(Engine.Labels.Select(l => " label=\"" + l + "\"")));
		// lights reports whether the lights object is active, and camera whether CarCamera is
		// enabled.
		Console.WriteLine("car: mass=" + c.car.rigidbody.mass + " body=" + c.carbody.renderer.sharedMaterials[1].color
			+ " lights=" + OnOff(c.carlights.active) + " lightsMaterial=" + c.carlights.renderer.sharedMaterial.name
			+ " camera=" + OnOff(c.carcamera.GetComponent<CarCamera>().enabled) + Wheel("frontleft", c.FrontLeftWheel) + Wheel("backleft", c.BackLeftWheel));
		Rigidbody r = bike.rigidbody;
		Console.WriteLine("bike: position=" + bike.transform.position + " euler=" + bike.transform.localEulerAngles + " velocity=" + r.velocity
			+ " mass=" + r.mass + " centerOfMass=" + r.centerOfMass + " frontRadius=" + bike.frontWheel.gameObject.GetComponent<WheelCollider>().radius
			+ " rearRadius=" + bike.rearWheel.gameObject.GetComponent<WheelCollider>().radius);
		// Walks starts as a child of the boat. Show prints "none" once it has no parent.
		Transform walksParent = carStop.Walks.transform.parent;
		// The game line reads the scripts' static flags directly. cameras lists the enabled ones
		// in array order, for example "camera1,deadcamera".
		Console.WriteLine("game: started=" + GameStart.StartCanGo2 + " paused=" + GameButton.PauseOk + " timeOver=" + Hbar.TimeOver
			+ " win=" + Man.Win + " crash=" + Crack.CrackOver + " boat=" + (crack.Boat.rigidbody.isKinematic ? "kinematic" : "free")
			+ " brake=" + OnOff(Brake.BOk) + " brakeTexture=" + brakeButton.texture.name
			+ " cameras=" + string.Join(",", cameras.Where(k => k.enabled).Select(k => k.gameObject.name))
			+ " walksParent=" + (walksParent ? walksParent.gameObject.name : "none")
			+ " stones=" + OnOff(crack.StoneFirst.active && crack.StoneSecond.active) + " carAnSpeed=" + carAnimation["CarAn"].speed);
	}
}
