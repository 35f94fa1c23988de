/*
 * Runs the built example as a child dotnet process in its own new temporary directory, writes the
 * whole input at once and checks the status and event lines it prints. Run owns the process and
 * gathers standard error into errors; Status keeps only status lines; Num and Vec pull one number
 * or one vector out of a line by name. Prefs writes the stored settings the program reads at
 * startup, so it must be called before Run. Tests in the assembly run one at a time, and xUnit
 * makes a new instance, and so a new directory, for each test.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the example, as the README starts it, in a new working directory (a new install),
// on input lines, and reads the lines it prints. Touch points: Start 740 60, Stop 740 160, Up 640 160,
// Down 640 60, Reset 740 420, sensor reset 640 420, the wheel's left side 40 100, its right 160 100.
public class GameTests
{
	/// <summary>
	/// 3.5 seconds, 105 frames: long enough for the launch check, which the first test shows
	/// removing Loading at t=3.03.
	/// </summary>
	const string Flight = "3.5 wait\n";
	/// <summary>
	/// Holding Start for 4 seconds, 120 frames, after the launch check.
	/// </summary>
	const string TakeOff = Flight + "4 touch 740 60\n";
	/// <summary>
	/// A new directory per test instance, so each run starts without PlayerPrefs.txt unless Prefs
	/// writes one.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory().FullName;
	/// <summary>
	/// Standard error, where Engine.Log writes the exceptions thrown by scripts.
	/// </summary>
	string errors = "";

	/// <summary>
	/// The input is written in full and then closed, so the program's ReadLine returns null after
	/// the last line and the program exits. Standard output is read to the end before WaitForExit,
	/// and standard error is read asynchronously, so that a full pipe cannot block either side.
	/// </summary>
	string[] Run(string input, int scene = 0)
	{
		var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "example.dll")}\" {scene}")
		{ WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		using var process = Process.Start(start)!;
		process.ErrorDataReceived += (_, e) => errors += e.Data;
		process.BeginErrorReadLine();
		process.StandardInput.Write(input);
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	// The lines printed after each input line, without the events.
	string[] Status(string input, int scene = 0) => Run(input, scene).Where(l => l.Split(' ')[1].Contains('=')).ToArray();

	/// <summary>
	/// For example, "horizon=-12/3.4" gives -12, because the match stops at the slash. The \b keeps
	/// the name from matching inside a longer word. A missing name gives an empty match, and
	/// float.Parse throws.
	/// </summary>
	static float Num(string line, string name) => float.Parse(Regex.Match(line, $@"(?<=\b{name}=)-?[\d.]+").Value, CultureInfo.InvariantCulture);

	/// <summary>
	/// Takes the text between "name=(" and ")", so "pos=(0.00,1.00,0.00)" gives 0, 1, 0. "camera"
	/// does not match "camera2=(", because "=(" must follow the name at once.
	/// </summary>
	static float[] Vec(string line, string name) =>
		Regex.Match(line, $@"(?<=\b{name}=\()[^)]*").Value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

	/// <summary>
	/// The stub reads this file once at startup, one key=value line per setting.
	/// </summary>
	void Prefs(string text) => File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"), text);

	[Fact]
	public void LaunchCheck_FirstOfflineLaunchFlies_NextShowsMessageAndQuits()
	{
		// 30 frames, then 90 more. first[0] is printed at t=1.00, while the check is still
		// loading.
		var first = Run("1 wait\n3 wait\n");
		Assert.Contains("text=\"Yükleniyor...\"", first[0]);
		Assert.DoesNotContain("speed=", first[0]);
		Assert.Contains("t=3.03 destroyed Loading", first);
		Assert.Contains("speed=0 ", first.Last());
		Assert.Equal("isOnlineCounter=1", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")).Trim());

		// Same directory, so this run reads the counter the first run saved. It quits at t=10.03,
		// before the 7-second line's status.
		var second = Run("3.5 wait\n7 wait\n");
		Assert.Contains("Internet bağlantınız yok çıkılıyor. \\nHarcanan Giriş: 1", second[0]);
		Assert.DoesNotContain(second, l => l.Contains("speed="));
		Assert.Equal("t=10.03 quit", second.Last());
	}

	[Fact]
	public void Throttle_RisesWhileHeld_ShowsPressed_DriftsToCruise()
	{
		// s[0] comes after Flight; s[1] after holding Start; s[2] after a wait, with the speed
		// unchanged; s[3] after holding Start again; s[4] after a last wait.
		var s = Status(Flight + "2 touch 740 60\n1 wait\n2 touch 740 60\n1 wait\n");
		Assert.Equal(464, Num(s[1], "speed"), 0);
		Assert.Contains("pressed=Start ", s[1]);
		Assert.Contains("pressed= ", s[2]);
		Assert.Equal(464, Num(s[2], "speed"), 0);
		Assert.InRange(Num(s[3], "speed"), 800, 810);
		Assert.Equal(700, Num(s[4], "speed"));
	}

	[Fact]
	public void Throttle_StopFallsToZeroOnGroundButTo600InAir()
	{
		// Stop is held on the ground for s[2], and held in the air after 5 seconds of climbing for
		// s[4].
		var s = Status(Flight + "1 touch 740 60\n2 touch 740 160\n5 touch 740 60\n1 touch 740 160\n");
		Assert.Equal(0, Num(s[2], "speed"));
		Assert.Contains("pressed=Stop ", s[2]);
		Assert.Equal(600, Num(s[4], "speed"), 0);
		Assert.Contains("ground=0", s[4]);
	}

	[Fact]
	public void Lift_ClimbsAbove700_SinksBelow_LandsOnWheels_StopsAt1000()
	{
		// s[1] is after take-off; s[2] and s[3] are in level flight at one height; s[4] is after 3
		// seconds of Stop, back on the wheels.
		var s = Status(TakeOff + "1 wait\n1 wait\n3 touch 740 160\n");
		Assert.Contains("ground=1 kinematic=False", s[0]);
		Assert.Contains("ground=0 kinematic=True", s[1]);
		Assert.True(Vec(s[1], "pos")[1] > 5);
		Assert.Equal(Vec(s[2], "pos")[1], Vec(s[3], "pos")[1], 1);
		Assert.Contains("ground=1 kinematic=False", s[4]);
		Assert.InRange(Vec(s[4], "pos")[1], 0, 1);
	}

	[Fact]
	public void Lift_StopsAt1000()
	{
		// 110 seconds is 3300 frames of full throttle, which is enough to reach the cap.
		Assert.InRange(Vec(Status(Flight + "110 touch 740 60\n").Last(), "pos")[1], 1000, 1000.4f);
	}

	[Fact]
	public void Pitch_UpRaisesDownLowersNose_EasesBackInAir()
	{
		var s = Status(TakeOff + "0.5 touch 640 160\n3 wait\n0.5 touch 640 60\n");
		// eulerAngles are held from 0 to 360, so a nose raised by 20 degrees reads as 340.
		Assert.InRange(Vec(s[2], "rot")[0], 330, 359);
		Assert.Contains("axis=0 ", s[2]);
		Assert.Contains("pressed=Up ", s[2]);
		Assert.True(Vec(s[3], "rot")[0] < 1 || Vec(s[3], "rot")[0] > 359);
		Assert.InRange(Vec(s[4], "rot")[0], 5, 30);
		Assert.Contains("pressed=Down ", s[4]);
	}

	[Fact]
	public void Pitch_NoEffectBelow595()
	{
		var s = Status(Flight + "1 touch 640 160\n");
		Assert.Equal(0, Vec(s[1], "rot")[0]);
	}

	[Fact]
	public void Wheel_YawsOnGround_RollsAndTurnsInAir_SpringsBack()
	{
		// The touch at 40, 100 becomes 40, 380 in GUI pixels, left of the wheel's centre 100, 380,
		// so atan2(60, 0) gives 90. The touch at 160, 100 gives -90. Each ends on its last frame,
		// so the wheel reads 0 again.
		var s = Status(Flight + "1 touch 40 100\n4 touch 740 60\n0.5 touch 160 100\n3 wait\n");
		Assert.InRange(Vec(s[1], "rot")[1], 290, 330);
		Assert.Contains("wheel=0 ", s[1]);
		// No turn suffix, because the wheel is back at 0 in the last frame's OnGUI.
		Assert.Contains("gui=\"wheel@20,300\"", s[1]);
		float yaw = Vec(s[2], "rot")[1];
		Assert.InRange(Vec(s[3], "rot")[2], 290, 340);
		Assert.True(Vec(s[3], "rot")[1] > yaw);
		Assert.True(Vec(s[4], "rot")[2] > Vec(s[3], "rot")[2]);
	}

	[Fact]
	public void Tilt_SteersAgainstStartTilt_HidesWheelAndButtons()
	{
		Prefs("Acceleration=1");
		// The one-frame "0 tilt" sets the tilt in place before the flight starts.
		var s = Status("0 tilt 0.2 0\n" + Flight + "1 touch 640 160\n0 tilt 0.7 0\n1 wait\n");
		Assert.DoesNotContain("wheel@", s[1]);
		Assert.Equal(0, Vec(s[2], "rot")[1]);
		Assert.Contains("pressed= ", s[2]);
		Assert.InRange(Vec(s[4], "rot")[1], 14, 16);
	}

	[Fact]
	public void SensorReset_MakesPresentTiltNeutral()
	{
		Prefs("Acceleration=1");
		var s = Status(Flight + "0.5 tilt 0.5 0\n1 touch 640 420\n1 wait\n");
		Assert.Contains("text=\"Reset Sensor\"", s[2]);
		Assert.InRange(Vec(s[2], "rot")[1], 6, 9);
		Assert.Equal(Vec(s[2], "rot")[1], Vec(s[3], "rot")[1]);
	}

	[Fact]
	public void Reset_PutsPlaneBackWhileHeld()
	{
		var s = Status(TakeOff + "2 wait\n1 touch 740 420\n2 wait\n");
		Assert.Contains("speed=0 pos=(0.00,1.00,0.00) rot=(0.00,0.00,0.00)", s[3]);
		Assert.Contains("pressed=Reset ", s[3]);
		Assert.Contains("speed=0 pos=(0.00,1.00,0.00)", s[4]);
	}

	[Fact]
	public void GroundSensors_TipTheNoseOfASlowPlane()
	{
		var s = Status(Flight + "3.3 touch 740 60\n0.5 wait\n0.25 touch 640 60\n0.3 wait\n1 touch 740 160\n3 wait\n");
		Assert.Contains("ground=1", s[5]);
		Assert.True(Num(s[5], "speed") < 595);
		Assert.InRange(Vec(s[5], "rot")[0], 0.1f, 5);
		Assert.InRange(Vec(s[6], "rot")[0], 355, 359.9f);
	}

	[Fact]
	public void Crash_DiveIntoGroundExplodes()
	{
		var lines = Run(Flight + "3.3 touch 740 60\n0.5 wait\n0.6 touch 640 60\n1 wait\n");
		Assert.Contains(lines, l => Regex.IsMatch(l, @"created Explosion\(Clone\) at \(0.00,-?0.0\d,10\d.\d\d\)"));
		Assert.Contains(lines, l => l.EndsWith("destroyed Plane"));
		Assert.DoesNotContain("speed=", lines.Last());
		Assert.DoesNotContain("Exception", errors);
	}

	[Fact]
	public void EngineSound_FollowsSpeed()
	{
		var s = Status(Flight + "1 touch 740 60\n2 touch 740 160\n5 touch 740 60\n1 wait\n");
		Assert.Contains("sound=1/0.28/on", s[1]);
		Assert.Contains("sound=1/0/off", s[2]);
		Assert.Contains("sound=1.25/1/on", s[3]);
		Assert.Contains("sound=1/0.875/on", s[4]);
	}

	[Fact]
	public void Cameras_FollowThePlane()
	{
		// Expected offsets, turned by the heading: the main camera is 10 behind and 5 above the
		// plane, and Camera 2 is 3 behind and 3 above.
		var s = Status(Flight + "1 touch 40 100\n3 wait\n").Last();
		float[] plane = Vec(s, "pos"), camera = Vec(s, "camera"), camera2 = Vec(s, "camera2");
		double yaw = Vec(s, "rot")[1] * Math.PI / 180;
		Assert.Equal(plane[0] - 10 * Math.Sin(yaw), camera[0], 1);
		Assert.Equal(plane[2] - 10 * Math.Cos(yaw), camera[2], 1);
		Assert.Equal(plane[1] + 5, camera[1], 1);
		Assert.Equal(plane[0] - 3 * Math.Sin(yaw), camera2[0], 1);
		Assert.Equal(plane[1] + 3, camera2[1], 1);
		Assert.Equal(plane[2] - 3 * Math.Cos(yaw), camera2[2], 1);
	}

	[Fact]
	public void Compass_And_Horizon_FollowHeadingPitchAndRoll()
	{
		var s = Status(TakeOff + "0.5 touch 40 100\n0.3 touch 640 160\n");
		int compass = (int)Num(s[3], "compass");
		// For example, a heading of 300 expects a compass of about (360 - 300) * -0.5 - 5 = -35,
		// with the strip drawn at x 524 - 35 = 489.
		Assert.InRange((360 - Vec(s[3], "rot")[1]) * -0.5f - 5 - compass, -3, 3);
		Assert.Contains($"gui=\"compass-strip@{524 + compass},495\"", s[3]);
		float[] rot = Vec(s[3], "rot");
		// The expected horizon is about 150 minus the pitch angle, so a pitch of 350 gives about
		// -200.
		Assert.InRange(Num(s[3], "horizon") + 210 + rot[0] - 360, -3, 3);
		float tilt = float.Parse(Regex.Match(s[3], @"(?<=horizon=-?\d+/)[\d.]+").Value, CultureInfo.InvariantCulture);
		Assert.InRange(tilt - rot[2], -3, 3);
		Assert.Matches($"horizon-line@-?\\d+,-?\\d+/{Math.Round(tilt)}\"", s[3]);
	}

	[Fact]
	public void Settings_StepQuality_StoreSensorChoice_Back()
	{
		// Each 0.1-second line is 3 frames, with the click in the first. Quality starts at the
		// stub's Good; ++ gives Beautiful, and -- twice gives Simple.
		var s = Status("0.1 wait\n0.1 click Quality++\n0.1 click Quality--\n0.1 click Quality--\n0.1 click Sensör: On\n", 1);
		Assert.Contains("gui=\"Quality: Good\"", s[0]);
		Assert.Contains("gui=\"Sensör: 0\"", s[0]);
		Assert.Contains("gui=\"Quality: Beautiful\"", s[1]);
		Assert.Contains("gui=\"Quality: Simple\"", s[3]);
		Assert.Contains("gui=\"Sensör: 1\"", s[4]);

		// The sensor choice was saved by the first run in this directory; Back then loads scene 0.
		var next = Run("0.1 wait\n0.1 click Sensör: Off\n0.1 click Back\n", 1);
		Assert.Contains("gui=\"Sensör: 1\"", next[0]);
		Assert.Contains("gui=\"Sensör: 0\"", next[1]);
		Assert.Contains(next, l => l.EndsWith("loaded scene 0"));
		Assert.Contains("text=\"Yükleniyor...\"", next.Last());
	}

	[Fact]
	public void Settings_QualityStopsAtTheEnds()
	{
		// From Good: Beautiful, Fantastic, and then the stub's upper limit keeps it at Fantastic.
		var s = Status("0.1 click Quality++\n0.1 click Quality++\n0.1 click Quality++\n", 1);
		Assert.Contains("gui=\"Quality: Fantastic\"", s[2]);
	}
}
