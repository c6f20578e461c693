/*
 * Builds the race scenes and every prefab a race spawns from code, by registering builders with
 * Player: one track scene and one checkpoint set per Layout, four cars, the bonus pickups, a race
 * loader and a debug map, after naming layers 8 to 11. All track geometry comes from At, which
 * turns a distance along the lap into a centre line point and driving direction; walls, path
 * points and checkpoints are placed by sampling it. BuildTrack adds the ground and walls, then a
 * GameController with its track, then the AI manager, cameras and UI, in that order. Private
 * serialized fields are set by reflection through SetField.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The track scenes and every prefab a race spawns: cars, dashboard, race loader, checkpoint sets,
/// bonus pickups and the debug map, built the way their scene and prefab files lay them out.
/// </summary>
public static class TrackScene
{
	/// <summary>
	/// A track is a rounded rectangle: two straights joined by half circles, driven anticlockwise
	/// from the start of the right straight.
	/// </summary>
	class Layout
	{
		/// <summary>
		/// Name of the scene this layout builds.
		/// </summary>
		public string scene;
		/// <summary>
		/// Name of the checkpoint prefab, under TrackLayouts/Checkpoints/.
		/// </summary>
		public string checkpoints;
		/// <summary>
		/// Length of each straight in metres.
		/// </summary>
		public float straight;
		/// <summary>
		/// Radius of each half circle, measured to the centre line.
		/// </summary>
		public float radius;

		/// <summary>
		/// For Track1, 2 * 150 + 2 * PI * 45 is about 582.7 metres; for Track2, 2 * 90 + 2 * PI *
		/// 60 is about 557.0.
		/// </summary>
		public float Length { get { return 2 * straight + 2 * Mathf.PI * radius; } }
	}

	static readonly Layout[] layouts =
	{
		new Layout { scene = "Track1", checkpoints = "Checkpoints1", straight = 150, radius = 45 },
		new Layout { scene = "Track2", checkpoints = "Checkpoints2", straight = 90, radius = 60 },
	};

	/// <summary>
	/// Gap between path points; Track1's lap of about 582.7 rounds to 58 points.
	/// </summary>
	const float pointSpacing = 10;
	/// <summary>
	/// Wall segment length; Track1 gets CeilToInt(582.7 / 15), which is 39 segments on each side.
	/// </summary>
	const float wallSpacing = 15;
	// From the centre line to the inside of a wall; AI lanes reach 5 to each side.
	const float halfWidth = 9;
	/// <summary>
	/// Checkpoints are spaced at Length * (i + 1) / 7, so none sits on the line at distance zero.
	/// </summary>
	const int checkpointCount = 6;
	/// <summary>
	/// Used for the car prefabs Car1 to Car4, the start slots and the debug player count.
	/// </summary>
	const int carCount = 4;
	/// <summary>
	/// Each name gives a prefab path such as "Prefabs/Bonuses/Gold" and an object named
	/// "GoldBonus".
	/// </summary>
	static readonly string[] bonusNames = { "Gold", "Exp", "Nitro", "Repair" };

	public static void Register()
	{
		// The ground uses layer 8, walls layer 9 and cars layer 10.
		Player.DefineLayer(8, "Track");
		Player.DefineLayer(9, "TrackWalls");
		Player.DefineLayer(10, "Car");
		Player.DefineLayer(11, "TrackMovingObjects");

		foreach (Layout layout in layouts)
		{
			Layout l = layout;
			Player.RegisterScene(l.scene, () => BuildTrack(l));
			Player.RegisterPrefab("TrackLayouts/Checkpoints/" + l.checkpoints, () => BuildCheckpoints(l));
		}
		for (int i = 1; i <= carCount; i++)
		{
			// The copy is needed because the for loop's variable is shared by every lambda;
			// without it each car builder would see 5 after the loop ends.
			int id = i;
			Player.RegisterPrefab("Prefabs/Cars/Car" + id, () => BuildCar(id));
		}
		foreach (string bonus in bonusNames)
		{
			// Each builder captures its own copy of the bonus name.
			string name = bonus;
			Player.RegisterPrefab("Prefabs/Bonuses/" + name, () => BuildBonus(name));
		}
		Player.RegisterPrefab("Prefabs/RaceLoader", BuildRaceLoader);
		Player.RegisterPrefab("Prefabs/DebugMapData", BuildDebugMapData);
	}

	#region Geometry
	/// <summary>
	/// The centre line point at distance d along the lap, on the ground; forward is the driving
	/// direction there.
	/// </summary>
	static Vector3 At(Layout t, float d, out Vector3 forward)
	{
		// Length of one half circle.
		float half = Mathf.PI * t.radius;
		// Wraps d into the range from zero to one lap, so negative distances and distances past
		// the lap fold back onto it.
		d = Mathf.Repeat(d, t.Length);
		float side = 1;
		// The second half of the lap mirrors the first through the origin: side -1 negates x and z
		// of both the point and the direction.
		if (d >= t.straight + half)
		{
			d -= t.straight + half;
			side = -1;
		}
		// On the straight, x is fixed at side * radius and z runs from -straight / 2 to straight /
		// 2.
		if (d < t.straight)
		{
			forward = new Vector3(0, 0, side);
			return new Vector3(side * t.radius, 0, side * (d - t.straight / 2));
		}
		// Angle in radians round the bend; for Track1 at d of about 220.7, a is PI / 2, so the
		// point is (0, 0, 120) and forward is (-1, 0, 0), at the top of the far end.
		float a = (d - t.straight) / t.radius;
		forward = new Vector3(-Mathf.Sin(a), 0, Mathf.Cos(a)) * side;
		return new Vector3(side * t.radius * Mathf.Cos(a), 0, side * (t.straight / 2 + t.radius * Mathf.Sin(a)));
	}

	static Vector3 Right(Vector3 forward)
	{
		// A quarter turn clockwise seen from above, so forward (0, 0, 1) gives (1, 0, 0); positive
		// offsets lie to the driver's right.
		return new Vector3(forward.z, 0, -forward.x);
	}
	#endregion

	#region Track scene
	static void BuildTrack(Layout t)
	{
		// With no race chosen the game builds a debug race, and the car debug overlay is on.
		bool debugRace = RaceData.current == null;

		GameObject ground = Build.Go("Ground");
		// Layer 8 is the name defined as Track in Register.
		ground.layer = 8;
		BoxCollider groundBox = ground.AddComponent<BoxCollider>();
		// The box reaches 50 metres beyond the track on every side; for Track1 it is 190 by 340.
		groundBox.size = new Vector3(2 * t.radius + 100, 1, t.straight + 2 * t.radius + 100);
		// A centre of -0.5 with a height of 1 puts the top face at y 0, the height At uses for the
		// centre line.
		groundBox.center = new Vector3(0, -0.5f, 0);

		Transform walls = Build.Go("Walls").transform;
		int wallCount = Mathf.CeilToInt(t.Length / wallSpacing);
		for (int i = 0; i < wallCount; i++)
		{
			// Each segment spans one wallCount-th of the lap, with one wall on each side; centred
			// at 9.5 with a box one metre wide, the inner face sits at halfWidth.
			Wall(t, walls, t.Length * i / wallCount, t.Length * (i + 1) / wallCount, -halfWidth - 0.5f);
			Wall(t, walls, t.Length * i / wallCount, t.Length * (i + 1) / wallCount, halfWidth + 0.5f);
		}

		Build.Add<TrackBGControl>("Background");

		GameController gc = Build.Add<GameController>("GameController");
		gc.gameObject.AddComponent<Timer>();
		Build.Add<PlayerCarResetWatcher>("ResetWatcher", gc.transform);
		// The debug race has carCount players.
		gc.debugPlayerCount = carCount;
		gc.track = BuildTrackController(t);
		// After the game controller, which sets up a debug race before AIManager reads the race.
		Build.Add<AIManager>("AIManager");

		BuildCameras(gc);
		BuildUI(gc);

		if (debugRace)
		{
			// The overlay, with its camera follower, exists only for the debug race.
			gc.carDebug = Build.Add<CarDebug>("CarDebug");
			gc.carDebug.gameObject.AddComponent<SceneViewCameraFollower>();
		}
	}

	static void Wall(Layout t, Transform parent, float from, float to, float offset)
	{
		Vector3 forwardA, forwardB;
		// Both ends are shifted sideways by offset along their own right vector, so on a bend the
		// two ends point in different directions.
		Vector3 a = At(t, from, out forwardA) + Right(forwardA) * offset;
		Vector3 b = At(t, to, out forwardB) + Right(forwardB) * offset;

		GameObject wall = Build.Go("Wall", parent);
		wall.layer = 9;
		wall.tag = "Walls";
		// Lifted one metre, so the two metre tall box stands from y 0 to y 2.
		wall.transform.position = (a + b) / 2 + Vector3.up;
		// Local z now runs from a towards b, which is why the box's z size is its length.
		wall.transform.LookAt(b + Vector3.up, Vector3.up);
		BoxCollider box = wall.AddComponent<BoxCollider>();
		// A metre longer than the gap, so the segments of a bend overlap.
		box.size = new Vector3(1, 2, (b - a).magnitude + 1);
		// Every wall segment shares the project's wall physic material.
		box.sharedMaterial = ProjectMaterials.physicWalls;
	}

	static TrackController BuildTrackController(Layout t)
	{
		TrackController track = Build.Add<TrackController>("Track");
		Transform tf = track.transform;

		TrackPath path = Build.Add<TrackPath>("Path", tf);
		// Rounded rather than ceiled, so the spacing is only close to pointSpacing.
		int pointCount = Mathf.RoundToInt(t.Length / pointSpacing);
		path.points = new Transform[pointCount];
		for (int i = 0; i < pointCount; i++)
		{
			Vector3 forward;
			path.points[i] = Build.Go("Point" + i, path.transform).transform;
			// Path points sit one metre above the ground.
			path.points[i].position = At(t, t.Length * i / pointCount, out forward) + Vector3.up;
		}

		track.paths = tf.gameObject.AddComponent<TrackPaths>();
		// The controller has one path with no extra colliders.
		track.paths.paths = new[] { path };
		track.paths.extraColliders = new GameObject[0];
		TrackPaths.TrackPathVariant variant = new TrackPaths.TrackPathVariant();
		// The single variant has one part and no collider or reverse arrow indices.
		variant.pathParts = new[] { new TrackPaths.TrackPathVariantPart { index = 1 } };
		variant.collidersIndices = new int[0];
		variant.reverseArrowIndices = new int[0];
		track.paths.pathVariants = new[] { variant };

		// Two rows of two, the front row ahead of the first point and the back row behind it.
		TrackStartingLocations start = Build.Add<TrackStartingLocations>("StartLocations", tf);
		start.points = new Transform[carCount];
		for (int i = 0; i < carCount; i++)
		{
			start.points[i] = Build.Go("Slot" + i, start.transform).transform;
			// Local offsets: slot 0 is (-3, 0, 2), slot 1 (3, 0, 2), slot 2 (-3, 0, -3) and slot 3
			// (3, 0, -3).
			start.points[i].localPosition = new Vector3(i % 2 == 0 ? -3 : 3, 0, i < 2 ? 2 : -3);
		}
		// An empty animator controller fills the field for races with two cars or fewer.
		start.twoOrLessCarsAnimControl = new RuntimeAnimatorController();

		GameObject cinematic = Build.Go("CinematicCamera", start.transform);
		cinematic.transform.localPosition = new Vector3(8, 4, 12);
		start.cinematicCamera = cinematic.AddComponent<Camera>();
		cinematic.AddComponent<Animator>();
		// The cinematic camera object also carries CinematicClip, which sends its finish message
		// to components on this same object.
		cinematic.AddComponent<CinematicCamera>().startLocs = start;
		cinematic.AddComponent<CinematicClip>();
		track.startLocations = start;
		return track;
	}

	static void BuildCameras(GameController gc)
	{
		gc.cam = Build.Add<FollowCamera>("FollowCamera");
		gc.cam.innerAnchor = Build.Go("Anchor", gc.cam.transform).transform;
		// The camera hangs under FollowCamera, then Anchor, then Camera, and camTransform points
		// to the deepest of these.
		GameObject cam = Build.Go("Camera", gc.cam.innerAnchor);
		cam.AddComponent<Camera>();
		cam.AddComponent<GenericCamera>();
		gc.cam.camTransform = cam.transform;
		// The follow camera starts 2.5 metres up and 7 metres behind its anchor.
		gc.cam.basePosition = new Vector3(0, 2.5f, -7);

		gc.fppCam = Build.Add<FirstPersonCamera>("FPPCamera");
		gc.fppCam.gameObject.AddComponent<Camera>();
		gc.fppCam.gameObject.AddComponent<AmplifyColorEffect>();
		gc.fppCam.nitroParticleAnchor = Build.Go("NitroAnchor", gc.fppCam.transform).transform;
		gc.fppCam.nitroParticles = Build.Add<ParticleSystem>("NitroParticles", gc.fppCam.nitroParticleAnchor);
		// A private field, so it is set by reflection with a linear curve from 0 to 1.
		SetField(gc.fppCam, "_TurnRotation", AnimationCurve.Linear(0, 0, 1, 1));
	}

	/// <summary>
	/// The race UI, kept well above the track so its button colliders never meet a car.
	/// </summary>
	static void BuildUI(GameController gc)
	{
		UIControl ui = Build.Add<UIControl>("UI");
		// At y 500, far above a ground whose top is at y 0.
		ui.transform.position = new Vector3(0, 500, 0);
		Transform u = ui.transform;
		gc.ui = ui;

		// Here Display makes a text object and adds the component to it, so the component finds
		// its TextMesh on its own object.
		ui.countdown = Display<RaceStartCountdown>("Countdown", u);
		ui.countdown.display = ui.countdown.GetComponent<TextMesh>();

		ControlButtons buttons = Build.Add<ControlButtons>("ControlButtons", u);
		// Hold buttons get a collider and a label but no control or method.
		buttons.brakeButton = Hold("Brake", buttons.transform);
		buttons.driftButton = Hold("Drift", buttons.transform);
		buttons.nitroButton = Hold("Nitro", buttons.transform);
		buttons.leftButton = Hold("SteerLeft", buttons.transform);
		buttons.rightButton = Hold("SteerRight", buttons.transform);
		ui.controlButtons = buttons;

		ui.gameStatus = BuildHUD(u);

		ui.raceFinishedOverlay = Display<RaceFinishedOverlay>("RaceFinished", u, "FINISHED!");
		ui.raceFinishedOverlay.display = ui.raceFinishedOverlay.GetComponent<TextMesh>();
		// The finished overlay starts hidden.
		ui.raceFinishedOverlay.gameObject.SetActive(false);

		// The pause button calls PauseAction on the UI control; the pause window with its three
		// buttons starts hidden.
		ui.menuButton = Btn(u, ui, "PauseAction", "PAUSE").gameObject;
		ui.pauseWindow = Build.Go("PauseWindow", u);
		Build.Text("Paused", ui.pauseWindow.transform, "PAUSED");
		Btn(ui.pauseWindow.transform, ui, "ResumeAction", "RESUME");
		Btn(ui.pauseWindow.transform, ui, "MenuAction", "MENU");
		Btn(ui.pauseWindow.transform, ui, "ChangeCamAction", "CAMERA");
		ui.pauseWindow.SetActive(false);

		// The tutorial page starts hidden; its START button calls StartRaceAfterTutorial on the
		// game controller.
		gc.TutorialPage = Build.Go("TutorialPage", u);
		Build.Text("Tutorial", gc.TutorialPage.transform, "TILT TO STEER, HOLD NITRO TO BOOST, HOLD BRAKE TO SLOW DOWN");
		Btn(gc.TutorialPage.transform, gc, "StartRaceAfterTutorial", "START");
		gc.TutorialPage.SetActive(false);
	}

	static PlayerHUD BuildHUD(Transform parent)
	{
		PlayerHUD hud = Build.Add<PlayerHUD>("HUD", parent);
		Transform h = hud.transform;

		hud.speedDisplay = Build.Add<SpeedDisplay>("SpeedDisplay", h);
		hud.speedDisplay.display = Build.Text("Speed", hud.speedDisplay.transform);
		hud.speedDisplay.unitsDisplay = Build.Text("SpeedUnits", hud.speedDisplay.transform);

		hud.timeDisplay = Build.Add<TimeDisplay>("TimeDisplay", h);
		hud.timeDisplay.timeDisplay = Build.Text("Time", hud.timeDisplay.transform);
		hud.timeDisplay.bestLapTimeDisplay = Build.Text("BestLap", hud.timeDisplay.transform);
		// The best lap text starts hidden, but the display may show it.
		hud.timeDisplay.bestLapTimeDisplay.gameObject.SetActive(false);
		hud.timeDisplay.canShowBestTime = true;

		hud.positionDisplay = Display<PositionDisplay>("Position", h);
		hud.positionDisplay.display = hud.positionDisplay.GetComponent<TextMesh>();
		hud.lapDisplay = Display<LapDisplay>("Lap", h);
		hud.lapDisplay.display = hud.lapDisplay.GetComponent<TextMesh>();
		hud.wrongWayDisplay = Display<WrongWayDisplay>("WrongWay", h, "WRONG WAY");
		hud.wrongWayDisplay.display = hud.wrongWayDisplay.GetComponent<TextMesh>();
		hud.messageDisplay = Build.Text("Message", h);
		hud.goldDisplay = Build.Text("Gold", h);
		hud.raceTimerDisplay = Build.Text("RaceTimer", h);
		hud.resetButton = Btn(h, hud, "ResetAction", "RESET").gameObject;
		return hud;
	}

	static ControlButtons.HoldButton Hold(string name, Transform parent)
	{
		ControlButtons.HoldButton button = Build.Add<ControlButtons.HoldButton>(name, parent);
		button.gameObject.AddComponent<BoxCollider>();
		// The label is the upper case name, e.g. "SteerLeft" gives "STEERLEFT".
		button.gameObject.AddComponent<TextMesh>().text = name.ToUpperInvariant();
		return button;
	}

	/// <summary>
	/// A race button showing its label.
	/// </summary>
	static Button Btn(Transform parent, MonoBehaviour control, string method, string label)
	{
		// No name is passed, so the object is named after the method, e.g. "PauseAction".
		Button button = Build.Button<Button>(parent, control, method);
		button.gameObject.AddComponent<TextMesh>().text = label;
		return button;
	}

	static T Display<T>(string name, Transform parent, string text = "") where T : Component
	{
		// The text object is a new child of parent, and T is added next to its TextMesh.
		return Build.Text(name, parent, text).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// The pre-race camera's animation clip: once its Animator is set playing, the clip's end event
	/// reaches the camera after the clip's length.
	/// </summary>
	public class CinematicClip : MonoBehaviour
	{
		/// <summary>
		/// Clip length in seconds of animator time.
		/// </summary>
		public float length = 3;
		/// <summary>
		/// Animator time played so far, scaled by the animator's speed.
		/// </summary>
		float played;

		void Update()
		{
			// Looked up every frame; the object must carry an Animator.
			float speed = GetComponent<Animator>().speed;
			// A speed of zero or less counts as not playing; once played is past length the clip
			// is done, so the message is sent only once.
			if (speed <= 0 || played > length)
				return;

			// With speed 1 and length 3, the message goes out on the first frame that takes played
			// past 3 seconds.
			played += Time.deltaTime * speed;
			if (played > length)
				SendMessage("PreRaceCinematicFinished");
		}
	}
	#endregion

	#region Prefabs
	/// <summary>
	/// A car on layer Car: body collider tagged Cars, four wheels, sensors, model, sounds, nitro and
	/// spark effects, and its own dashboard asset for the first-person camera.
	/// </summary>
	static GameObject BuildCar(int id)
	{
		GameObject go = Build.Go("Car" + id);
		// Layer 10 is the one named Car in Register.
		go.layer = 10;
		Transform t = go.transform;
		Rigidbody rb = go.AddComponent<Rigidbody>();
		// The body is 1000 kg, and gravity is off.
		rb.mass = 1000;
		rb.useGravity = false;
		Car car = go.AddComponent<Car>();
		Drivetrain dt = go.AddComponent<Drivetrain>();
		Nitro nitro = go.AddComponent<Nitro>();
		Wheels wheels = go.AddComponent<Wheels>();
		Sensors sensors = go.AddComponent<Sensors>();
		CarMaterials materials = go.AddComponent<CarMaterials>();
		go.AddComponent<CarAnimation>();
		SparkController sparks = go.AddComponent<SparkController>();

		// The box is turned a quarter round, so its z is the car's width as CarCollider expects.
		GameObject body = Build.Go("Body", t);
		// The body also uses the Car layer, while the tag Cars marks it for collision code.
		body.layer = 10;
		body.tag = "Cars";
		body.transform.localPosition = new Vector3(0, 0.5f, 0);
		body.transform.localEulerAngles = new Vector3(0, 90, 0);
		BoxCollider box = body.AddComponent<BoxCollider>();
		box.size = new Vector3(4, 1, 2);
		box.sharedMaterial = ProjectMaterials.physicCar;
		CarCollider carCollider = body.AddComponent<CarCollider>();
		carCollider.car = car;
		// Matches the box's z size of 2.
		carCollider.baseWidth = 2;

		dt.myCollider = box;
		dt.accelTime = 5;
		dt.canDrift = true;
		// A point one metre behind the car's centre.
		dt.rotateAroundPoint = Point("RotatePoint", t, 0, 0, -1);
		dt.cog = Point("COG", t, 0, 0.3f, 0);

		Transform model = Point("Model", t, 0, 0, 0);
		// The tilt anchor is private, so it is set by reflection to the model transform.
		SetField(dt, "tiltAnchor", model);
		car.vehModel = model;
		car.driverModel = Point("Driver", model, 0, 0.8f, 0);
		MeshRenderer paint = Build.Add<MeshRenderer>("Paint", model);
		Material paintMaterial = new Material(Shader.Find("Car/Paint")) { name = "Paint" };
		// The paint starts with a white second colour and no decal texture.
		paintMaterial.SetColor("_Color2", Color.white);
		paintMaterial.SetTexture("_DecalTex", null);
		paint.sharedMaterial = paintMaterial;
		// One paint material and one renderer, in matching arrays.
		materials.colorMaterials = new[] { paintMaterial };
		materials.colorRenderers = new Renderer[] { paint };
		materials.lightsRenderer = Build.Add<MeshRenderer>("Lights", model);
		materials.lightsRenderer.sharedMaterial = new Material(Shader.Find("Car/Lights")) { name = "Lights" };
		// Lights at 0.3 alpha when cruising and full alpha when braking.
		materials.cruiseLightsAlpha = 0.3f;
		materials.brakeLightsAlpha = 1;

		car.cameraLookPoint = Point("LookPoint", t, 0, 1.2f, 2);
		car.fppCameraAnchor = Point("FPPAnchor", t, 0, 1.1f, 0.2f);
		// Each car gets its own dashboard, a root object not parented to the car.
		car.steeringWheelPrefab = BuildDashboard();
		car.steeringWheelHeight = 0.9f;

		// Front wheels at z 1.4 can steer, rear wheels at z -1.4 cannot; all sit 0.9 to each side.
		wheels.wheelFL = Wheel("WheelFL", t, -0.9f, 1.4f, true);
		wheels.wheelFR = Wheel("WheelFR", t, 0.9f, 1.4f, true);
		wheels.wheelRL = Wheel("WheelRL", t, -0.9f, -1.4f, false);
		wheels.wheelRR = Wheel("WheelRR", t, 0.9f, -1.4f, false);

		// The ground ray reaches 0.3 below the car and the front ray meets the ground ahead.
		sensors.carAxis = Point("Axis", t, 0, 0.5f, 0);
		// 0.3 below the car's origin.
		sensors.carBottomPoint = Point("BottomPoint", t, 0, -0.3f, 0);
		sensors.carForwardBottomPoint = Point("ForwardBottomPoint", t, 0, 0, 2);
		sensors.proxSensorFront = Point("SensorFront", t, 0, 0.5f, 1.8f);
		sensors.proxSensorFront.localEulerAngles = new Vector3(40, 0, 0);
		sensors.proxSensorCenter = Point("SensorCenter", t, 0, 0.5f, 2.1f);
		sensors.proxSensorLeft = Point("SensorLeft", t, -1.1f, 0.5f, 2.1f);
		sensors.proxSensorRight = Point("SensorRight", t, 1.1f, 0.5f, 2.1f);

		GameObject flame = Build.Go("Flame", t);
		// The nitro flame starts inactive.
		flame.SetActive(false);
		nitro.fires = new[] { flame };
		nitro.particles = new[] { Build.Add<ParticleSystem>("NitroSmoke", t) };
		sparks.leftSparkles = Build.Add<ParticleSystem>("SparksLeft", t);
		sparks.rightSparkles = Build.Add<ParticleSystem>("SparksRight", t);

		CarSounds sounds = Build.Add<CarSounds>("Sounds", t);
		Transform s = sounds.transform;
		sounds.engineSource = Sound<CarSoundSource>("Engine", s);
		sounds.engineIdleSource = Sound<CarSoundSource>("EngineIdle", s);
		sounds.brakeSource = Sound<CarSoundSource>("BrakeSound", s);
		sounds.skidSource = Sound<CarSoundSource>("Skid", s);
		sounds.crashHighSource = Sound<CarSoundSource>("CrashHigh", s);
		sounds.crashLowSource = Sound<CarSoundSource>("CrashLow", s);
		sounds.nitroSource = Build.Add<CarNitroSoundSource>("NitroSound", s);
		// The three nitro phases are children of the nitro source.
		sounds.nitroSource.start = Sound<CarSoundFadingSource>("NitroStart", sounds.nitroSource.transform);
		sounds.nitroSource.idle = Sound<CarSoundFadingSource>("NitroIdle", sounds.nitroSource.transform);
		sounds.nitroSource.end = Sound<CarSoundFadingSource>("NitroEnd", sounds.nitroSource.transform);
		return go;
	}

	static Transform Point(string name, Transform parent, float x, float y, float z)
	{
		Transform point = Build.Go(name, parent).transform;
		// Positions are local to parent.
		point.localPosition = new Vector3(x, y, z);
		return point;
	}

	static Wheel Wheel(string name, Transform parent, float x, float z, bool canSteer)
	{
		Wheel wheel = Build.Add<Wheel>(name, parent);
		// The wheel's centre is one radius up, so the tyre's bottom is level with the car's
		// origin.
		wheel.transform.localPosition = new Vector3(x, 0.35f, z);
		wheel.col = wheel.gameObject.AddComponent<WheelCollider>();
		wheel.col.radius = 0.35f;
		wheel.model = Build.Go("Tyre", wheel.transform).transform;
		wheel.canSteer = canSteer;
		return wheel;
	}

	static T Sound<T>(string name, Transform parent) where T : CarSoundSource
	{
		AudioSource source = Build.Add<AudioSource>(name, parent);
		// Every sound gets its own two second clip named after the object.
		source.clip = new AudioClip { name = name, length = 2 };
		T sound = source.gameObject.AddComponent<T>();
		// The component keeps a reference to the AudioSource on its own object.
		sound.source = source;
		return sound;
	}

	/// <summary>
	/// The first-person dashboard, an asset of its own that the car spawns the first time it is
	/// driven from the seat.
	/// </summary>
	static GameObject BuildDashboard()
	{
		Dashboard dashboard = Build.Add<Dashboard>("Dashboard");
		dashboard.gameObject.AddComponent<Animator>();
		// The first-person camera spot is 0.3 up and 0.5 back from the dashboard.
		dashboard.fppCamSpot = Point("CamSpot", dashboard.transform, 0, 0.3f, -0.5f);
		dashboard.speedDisplay = Build.Text("DashSpeed", dashboard.transform);
		dashboard.gearDisplay = Build.Text("DashGear", dashboard.transform);
		dashboard.distanceDisplay = Build.Text("DashDistance", dashboard.transform);
		return dashboard.gameObject;
	}

	static GameObject BuildBonus(string name)
	{
		GameObject bonus = Build.Go(name + "Bonus");
		// A bonus is only an empty renderer named, e.g., "GoldBonus".
		bonus.AddComponent<MeshRenderer>();
		return bonus;
	}

	/// <summary>
	/// The checkpoints of a track's checkpoint race, evenly along one lap before the line.
	/// </summary>
	static GameObject BuildCheckpoints(Layout t)
	{
		CheckpointSet set = Build.Add<CheckpointSet>(t.checkpoints);
		set.checkpoints = new Transform[checkpointCount];
		for (int i = 0; i < checkpointCount; i++)
		{
			Vector3 forward;
			set.checkpoints[i] = Build.Go("Checkpoint" + (i + 1), set.transform).transform;
			// For Track1, checkpoints fall every 582.7 / 7, about 83.2 metres, the last about
			// 499.5 metres along; they sit on the ground, not lifted like path points.
			set.checkpoints[i].position = At(t, t.Length * (i + 1) / (checkpointCount + 1), out forward);
		}
		return set.gameObject;
	}

	static GameObject BuildRaceLoader()
	{
		RaceLoader loader = Build.Add<RaceLoader>("RaceLoader");
		loader.gameObject.AddComponent<AudioSource>();
		Transform r = loader.transform;
		loader.topGroup = Build.Go("Top", r).transform;
		loader.botGroup = Build.Go("Bottom", r).transform;
		// Short names for the two groups the texts below are parented to.
		Transform top = loader.topGroup, bottom = loader.botGroup;

		loader.mapNameDisplay = Build.Text("MapName", top);
		loader.lapGroup = Build.Go("LapGroup", top);
		loader.mapLapsDisplay = Build.Text("Laps", loader.lapGroup.transform);
		loader.modeDisplay = Build.Text("Mode", top);
		loader.instructionDisplay = Build.Text("Instructions", bottom);

		loader.positionGroup = Build.Go("TrophyGroup", bottom);
		loader.positionIcon = Build.Add<SpriteRenderer>("Trophy", loader.positionGroup.transform);
		loader.rewardsGroup = Build.Go("Rewards", bottom);
		loader.rewardGoldDisplay = Build.Text("RewardGold", loader.rewardsGroup.transform);
		loader.rewardXPDisplay = Build.Text("RewardXP", loader.rewardsGroup.transform);
		loader.rewardVipDisplay = Build.Text("RewardVip", loader.rewardsGroup.transform);
		loader.bonusGoldDisplay = Build.Text("BonusGold", bottom);
		loader.bonusXPDisplay = Build.Text("BonusXP", bottom);
		loader.bonusHPDisplay = Build.Text("BonusHP", bottom);

		loader.picDisplay = Build.Add<SpriteRenderer>("Picture", r);
		loader.bar = Build.Add<SpriteRenderer>("LoadingBar", r);
		// The loading bar's material uses the Sprites/Cutoff shader.
		loader.bar.sharedMaterial = new Material(Shader.Find("Sprites/Cutoff")) { name = "LoadingBar" };
		// One splash and one jingle, so any pick among them gets these.
		loader.splashes = new[] { new RaceLoader.Splash { sprite = new Sprite { name = "Splash" } } };
		loader.audioClips = new[] { new AudioClip { name = "LoaderJingle", length = 2 } };
		return loader.gameObject;
	}

	/// <summary>
	/// The debug race's map: a Classic race on Track1 in a debug game mode of its own.
	/// </summary>
	static GameObject BuildDebugMapData()
	{
		GameObject go = Build.Go("DebugMapData");
		GameModeData mode = go.AddComponent<GameModeData>();
		mode.displayName = "DEBUG";
		mode.dataSpeedFactor = 1;
		DebugMapData map = go.AddComponent<DebugMapData>();
		// Mode and map point to each other: the mode lists the map and the map's parent is the
		// mode.
		mode.maps = new MapData[] { map };
		map.parent = mode;
		map.displayName = "DEBUG";
		// The debug race uses the first layout's scene, Track1.
		map.sceneName = layouts[0].scene;
		map.raceType = RaceType.Classic;
		// Two laps with mid skill AI.
		map.laps = 2;
		map.mapAIData.skill = 0.5f;
		map.mapAIData.skillModifier = 0.1f;
		map.mapAIData.nitroFactor = 0.5f;
		// Only the gold and nitro bonuses get amounts here.
		map.bonusSet.goldBonus.amount = 10;
		map.bonusSet.nitroBonus.amount = 1;
		return go;
	}
	#endregion

	/// <summary>
	/// Sets a private serialized field, as the scene file does.
	/// </summary>
	static void SetField(object target, string field, object value)
	{
		// Only private instance fields declared on the object's own runtime type are found; if the
		// name does not match, GetField returns null and the call throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
