// Plays the Unity engine's host part over the stand-in in stubs/UnityEngine: builds scene 0 (the
// launch check and the flight) and scene 1 (the settings menu) in code, runs 30 frames a second on an
// 800x480 screen, feeds the touches, tilt and clicks read from standard input, and prints what the
// scene shows after each line. Missing art is a blank texture with a name alone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Last ground state seen for each collider. A collider with no entry reads as false, so one
	/// that starts at height 0 gets OnTriggerEnter on its first physics step.
	/// </summary>
	static readonly Dictionary<Collider, bool> touching = new Dictionary<Collider, bool>();
	/// <summary>
	/// The other party in every trigger message. Physics skips it, because its object sits at
	/// height 0 and would otherwise touch itself.
	/// </summary>
	static Collider ground;
	// The buttons that showed their pressed texture in any frame of the line.
	static readonly HashSet<string> pressed = new HashSet<string>();

	/// <summary>
	/// Each input line is "seconds command args": tilt x y sets the acceleration, touch x y holds a
	/// finger there for the whole line, click label presses a GUILayout button once, and any other
	/// word only lets time pass.
	/// </summary>
	static void Main(string[] args)
	{
		// Makes float.Parse read "0.5" and every printed number use a dot, whatever the machine's
		// locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 800;
		Screen.height = 480;
		Engine.Log = Console.Error.WriteLine;
		// Events go to standard output between the status lines. Their second word has no '=',
		// which is how the tests tell them apart.
		Engine.Event = s => Console.WriteLine($"t={Time.time:0.00} {s}");
		Engine.LoadScene = Build;
		Engine.Physics = Physics;
		Build(args.Length > 0 ? int.Parse(args[0]) : 0);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length < 2) continue;
			// Seconds become frames at 30 a second, at least one: "3.5" gives 105 frames, "0.1"
			// gives 3 and "0" gives 1, so a "0 tilt" line sets the tilt in a single frame.
			int frames = Math.Max(1, (int)Math.Round(float.Parse(w[0]) * 30));
			// The tilt stays set after its line, until the next tilt line.
			if (w[1] == "tilt") Input.acceleration = new Vector3(float.Parse(w[2]), float.Parse(w[3]), -1);
			for (int i = 0; i < frames; i++)
			{
				// On a one-frame line the touch is only Ended, because that case is tested first.
				TouchPhase phase = i == frames - 1 ? TouchPhase.Ended : i == 0 ? TouchPhase.Began : TouchPhase.Stationary;
				// Any line that is not a touch clears the touches, so a finger never stays down
				// past its own line.
				Input.touches = w[1] != "touch" ? new Touch[0]
					: new[] { new Touch { position = new Vector2(float.Parse(w[2]), float.Parse(w[3])), phase = phase } };
				// The label is the rest of the line with its spaces ("click Sensör: On" gives
				// "Sensör: On"). It is set only in the first frame, so the button answers true
				// once.
				GUILayout.clicked = w[1] == "click" && i == 0 ? string.Join(" ", w.Skip(2)) : null;
				Engine.Frame(1 / 30f);
				// Read after every frame, not only at the end, because the last frame ends the
				// touch.
				pressed.UnionWith(Engine.objects.Where(o => o.activeInHierarchy && o.guiTexture?.texture?.name.EndsWith("-pressed") == true).Select(o => o.name));
				// Checked after each frame, so the run stops partway through a line and prints
				// "quit" instead of that line's status.
				if (Engine.quit)
				{
					Engine.Event("quit");
					return;
				}
			}
			Console.WriteLine(Status());
			pressed.Clear();
		}
	}

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps the world position, so x,
	/// y, z are world coordinates: SensorRear at 0, 0, -2 stays at height 0 while the Plane is at
	/// 1.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z, string tag = null)
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static Texture2D Art(string name) => new Texture2D { name = name };

	// A touch button: a GUITexture at x, y (touch pixels from the bottom left), 80 pixels square.
	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		// The tag is the button's own name. The transform stays at the origin, because the stub's
		// HitTest looks only at pixelInset.
		var o = Make(name, parent, 0, 0, 0, name);
		o.AddComponent<GUITexture>().pixelInset = new Rect(x, y, 80, 80);
		return o;
	}

	/// <summary>
	/// Called at startup, and again by Engine after a scene load has cleared all objects. Flight
	/// starts inactive, so nothing under it updates, draws or shows in Status until it is
	/// activated.
	/// </summary>
	static void Build(int scene)
	{
		if (scene == 1)
		{
			new GameObject("Menu").AddComponent<SettingMenu>();
			return;
		}
		var flight = new GameObject("Flight") { activeSelf = false };
		var loading = new GameObject("Loading");
		loading.AddComponent<GUIText>();
		loading.AddComponent<OnlineCheck>().optionObject = flight;
		ground = new GameObject("Ground").AddComponent<Collider>();

		var plane = Make("Plane", flight, 0, 1, 0, "Plane");
		var move = plane.AddComponent<MoveAirplane>();
		move.isFall = true;
		move.verticalSmooth = 2;
		move.horizantalSmooth = 45;
		// Its parent Prefabs is inactive, so the template never runs. A stub Instantiate copy has
		// no parent and is active.
		move.explosion = Make("Explosion", new GameObject("Prefabs") { activeSelf = false }, 0, 0, 0).transform;
		var direction = plane.AddComponent<Direction>();
		direction.wheel = Art("wheel");
		direction.wheelRect = new Rect(20, 300, 160, 160);
		var axis = plane.AddComponent<VerticalAxisScript>();
		axis.button1_1 = Art("up");
		axis.button2_1 = Art("up-pressed");
		axis.button1_2 = Art("down");
		axis.button2_2 = Art("down-pressed");
		plane.AddComponent<AudioSource>();
		plane.AddComponent<Rigidbody>();
		plane.AddComponent<Collider>();
		var wheels = Make("Wheels", plane, 0, 0, 0);
		wheels.AddComponent<groundtrigger>();
		var rear = Make("SensorRear", plane, 0, 0, -2);
		rear.AddComponent<sensorrear>();
		var front = Make("SensorFront", plane, 0, 0, 2);
		front.AddComponent<sensorfront>();
		var nose = Make("SensorFrontUp", plane, 0, 1, 3);
		nose.AddComponent<sensorfrontup>();
		// Wheels, SensorRear and SensorFront are at height 0, so they enter the ground on the
		// first physics step after Flight is active; SensorFrontUp, at height 1, does not.
		foreach (var o in new[] { wheels, rear, front, nose }) o.AddComponent<Collider>();

		Make("Main Camera", flight, 0, 6, -10).AddComponent<CameraSmoothFollow>();
		Make("Camera 2", flight, 0, 4, -3).AddComponent<camsmoothfollow2>().target = plane.transform;
		var hud = Make("HUD", flight, 0, 0, 0);
		var compass = hud.AddComponent<guicompass>();
		compass.bgImage = Art("compass");
		compass.fgImage = Art("compass-strip");
		var horizon = hud.AddComponent<guihorizon>();
		horizon.bgImage = Art("horizon");
		horizon.fgImage = Art("horizon-line");

		// pixelInset spans 700 to 780 across and 20 to 100 up, so a touch at 740, 60 lands on
		// Start.
		var start = Button("Start", flight, 700, 20).AddComponent<StartScript>();
		start.button1 = Art("start");
		start.button2 = Art("start-pressed");
		var stop = Button("Stop", flight, 700, 120).AddComponent<StopScript>();
		stop.button1 = Art("stop");
		stop.button2 = Art("stop-pressed");
		Button("Up", flight, 600, 120);
		Button("Down", flight, 600, 20);
		var reset = Button("Reset", flight, 700, 380).AddComponent<ResetScriptJavaScript>();
		reset.air = move;
		reset.button1 = Art("reset");
		reset.button2 = Art("reset-pressed");
		Button("SensorReset", flight, 600, 380).AddComponent<ResetAcceleration>();
		Make("FPS", flight, 0, 0, 0, "FPS").AddComponent<GUIText>();
	}

	// Physics is not simulated: a collider's point that reaches the flat ground at height 0 enters
	// it, and one that rises off it leaves it.
	static void Physics()
	{
		// A snapshot, because a trigger handler may create objects, and a new GameObject adds
		// itself to Engine.objects during the loop.
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy).ToList())
		{
			if (!(o.GetComponent(typeof(Collider)) is Collider c) || c == ground) continue;
			// Only the object's position counts, not a shape. The Plane at height 1 is in the air.
			bool now = o.transform.position.y <= 0.01f;
			touching.TryGetValue(c, out bool before);
			touching[c] = now;
			// Sent only on a change, so resting on the ground sends nothing more.
			if (now != before) Engine.Send(o, now ? "OnTriggerEnter" : "OnTriggerExit", ground);
		}
	}

	/// <summary>
	/// Returns the first active object in creation order that has a T, or null, which leaves that
	/// part out of the status line (for example before Flight is active, or after the Plane is
	/// destroyed).
	/// </summary>
	static T Find<T>() where T : Component =>
		Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(typeof(T)) as T).FirstOrDefault(c => c != null);

	static string Status()
	{
		var line = new List<string> { $"t={Time.time:0.00}" };
		if (Find<MoveAirplane>() is MoveAirplane move)
		{
			var a = move.audioSource;
			line.Add($"speed={MoveAirplane.speed:0.#} pos={move.transform.position} rot={move.transform.eulerAngles} " +
				$"ground={groundtrigger.triggered} kinematic={move.rigidbody.isKinematic} wheel={Find<Direction>()?.GetAngle():0.#} " +
				$"axis={VerticalAxisScript.Axis} sound={a.pitch:0.###}/{a.volume:0.###}/{(a.isPlaying ? "on" : "off")}");
		}
		if (Find<CameraSmoothFollow>() is CameraSmoothFollow cam) line.Add($"camera={cam.transform.position}");
		if (Find<camsmoothfollow2>() is camsmoothfollow2 cam2) line.Add($"camera2={cam2.transform.position}");
		if (Find<guicompass>() is guicompass compass) line.Add($"compass={compass.compass}");
		if (Find<guihorizon>() is guihorizon horizon) line.Add($"horizon={horizon.pitch}/{horizon.tilt:0.#}");
		// Printed whenever a GUITexture is active, even when empty as "pressed= ".
		if (Find<GUITexture>() != null) line.Add("pressed=" + string.Join(",", pressed));
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && !string.IsNullOrEmpty(o.guiText?.text)))
			line.Add($"text=\"{o.guiText.text.Replace("\n", "\\n")}\"");
		// Only what OnGUI drew in the line's last frame, because Engine clears GUI.drawn before
		// each frame's OnGUI calls.
		line.AddRange(GUI.drawn.Select(d => $"gui=\"{d}\""));
		return string.Join(" ", line);
	}
}
