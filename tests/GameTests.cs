/*
 * Drives the example scene with the same command lines a user types, capturing what Example.Run
 * prints by swapping Console.Out, and reads results back by matching keys in the output of show.
 * xUnit makes a new class instance for each test, so each test starts with Example.Build, which
 * empties the engine's object list and builds the scene again. The scripts' flags are statics, and
 * their Start methods reset them on that first frame. Most asserts read show output, and a few
 * reach objects directly through Engine.Objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each test builds the example's scene and drives it with the commands that a user types.
public class GameTests {
	public GameTests () {
		Example.Build();
	}

	// Runs the lines as typed and returns what was printed.
	private static string Do (params string[] lines) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The finally block restores the console even when a command throws, so later output is
		// not lost into this writer.
		Console.SetOut(output);
		try {
			foreach (string line in lines)
				Example.Run(line);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// The value that show prints for the key on the line that starts with part.
	private static string Show (string part, string key) {
		// A value is one of three forms: a token ending in a parenthesised group, such as (0, 0.5,
		// 0) or RGBA(1, 0, 0, 1), a quoted string, or a plain token. The lazy match picks the
		// first occurrence of the key on the line. The key may carry earlier text, so key
		// label="Mass" label="2150" label selects the label after those two. A missing key gives
		// "".
		Match m = Regex.Match(Do("show"), "^" + part + ":.*? " + key + "=(\\S*\\([^)]*\\)|\"[^\"]*\"|\\S+)", RegexOptions.Multiline);
		return m.Groups[1].Value;
	}

	private static GameObject Find (string name) {
		// Unlike Example's Find, this gives null for a missing name instead of throwing.
		return Engine.Objects.Find(o => o.name == name);
	}

	[Fact]
	public void ConsoleOpensWithMOrOpenClosesWithExitAndHoldsTheCarCamera () {
		Assert.Equal("", Show("gui", "area"));
		Do("key m");
		Assert.Equal("\"Please write your command\"", Show("gui", "area"));
		Assert.Equal("off", Show("car", "camera"));
		Do("click 200 250", "wait 0.02");
		Assert.Equal("", Show("gui", "area"));
		Assert.Equal("on", Show("car", "camera"));
		Do("click 10 10");
		Assert.Equal("off", Show("car", "camera"));
	}

	[Fact]
	public void ModesSetTheWheelPresets () {
		Do("key m");
		string[][] presets = {
			new[] { "standart", "5500 20 0 20000 5500 20 0 20000", "1.2" },
			new[] { "drift", "5500 20 0 2000 5500 20 0 400", "1" },
			new[] { "lowrider", "1000 0 5 20000 5500 20 0 20000", "1.2" },
			new[] { "ice", "5500 20 0 20 5500 20 0 20", "1.2" },
		};
		foreach (string[] preset in presets) {
			string shown = Do("type /mode " + preset[0], "wait 0.02", "show");
			// "left." matches the frontleft and backleft fields, giving eight values in order:
			// spring, damper, targetPosition and sideways, for the front wheel then the back
			// wheel.
			Assert.Equal(preset[1], string.Join(" ", Regex.Matches(shown, @"left\.\w+=(\S+)").Select(m => m.Groups[1].Value)));
			WheelCollider wheel = Find("backright").GetComponent<WheelCollider>();
			// ToString uses the current culture, which Build set to invariant, so 1.2 prints with
			// a dot.
			Assert.Equal(preset[2], wheel.mass.ToString());
			Assert.Equal(0.55f, wheel.radius);
			Assert.Equal(20000f, wheel.forwardFriction.extremumValue);
		}
	}

	[Fact]
	public void LightCommandsTurnTheLightsOffAndOn () {
		Do("key m", "type /light off", "wait 0.02");
		Assert.Equal("off", Show("car", "lights"));
		Do("type /light on", "wait 0.02");
		Assert.Equal("on", Show("car", "lights"));
	}

	[Fact]
	public void ColorCommandsPaintTheBody () {
		Do("key m", "type /color red", "wait 0.02");
		Assert.Equal("RGBA(1, 0, 0, 1)", Show("car", "body"));
		Do("type /color clear", "wait 0.02");
		Assert.Equal("RGBA(0, 0, 0, 0)", Show("car", "body"));
	}

	[Fact]
	public void MoneyCommandAndHitsOnLayerEightAboveSpeedFourPay () {
		Do("key m", "collide car 8 5", "collide car 8 4", "collide car 3 9");
		Assert.Equal("\"Cash:257\"", Show("gui", "label=\"Mass\" label=\"2150\" label"));
		Do("type !money", "wait 0.3");
		Assert.Equal("\"!moneystop\"", Show("gui", "area"));
		Assert.Equal("\"Cash:357\"", Show("gui", "label=\"2150\" label"));
		Do("wait 0.3");
		Assert.Equal("\"Cash:357\"", Show("gui", "label=\"2150\" label"));
	}

	[Fact]
	public void InfoClearAndContactButtons () {
		Do("key m", "type !info", "wait 0.02");
		Assert.StartsWith("\"PROJECT CREATED BY", Show("gui", "area"));
		Do("click 390 30", "wait 0.02");
		Assert.Equal("\"\"", Show("gui", "area"));
		Assert.Contains("OpenURL http://studio.example/contact.htm", Do("click 410 130"));
	}

	[Fact]
	public void MassSliderSetsTheMassAndSpeedIsShown () {
		Do("key m", "click 20 230", "wait 0.02");
		Assert.Equal("1800", Show("car", "mass"));
		Do("velocity car 3 4 0");
		Assert.Equal("\"SPEED: 5\"", Show("gui", "label"));
	}

	[Fact]
	public void BikeIsSetUpOnStartUnlessAPartIsMissing () {
		Assert.Equal("500", Show("bike", "mass"));
		Assert.Equal("(0, -0.25, 1)", Show("bike", "centerOfMass"));
		Assert.Equal("0.35", Show("bike", "frontRadius"));
		Assert.Equal("0.375", Show("bike", "rearRadius"));
		Assert.Equal(0.175f, Find("bike").rigidbody.drag);
		Assert.False(Find("col").renderer.enabled);
		Assert.True(Find("col").GetComponent<MeshCollider>().convex);

		BikeController bare = new GameObject("bare").AddComponent<BikeController>();
		bare.col = bare.frontWheel = bare.rearWheel = bare.frontFork = bare.rearCarriage = bare.transform;
		// One frame is enough to call Start on the newly added controller.
		Do("wait 0.02");
		Assert.Null(bare.gameObject.GetComponent<Rigidbody>());
	}

	[Fact]
	public void BikeLeansWithSpeedAndSteeringAndRStandsItUp () {
		Do("axis Horizontal 1");
		Assert.Equal("(0, 0, 0)", Show("bike", "euler"));
		Do("velocity bike 0 0 20");
		Assert.Equal("(0, 0, 325)", Show("bike", "euler"));
		Do("key r");
		Assert.Equal("(0, 0.5, 0)", Show("bike", "position"));
		Assert.Equal("(0, 0, 0)", Show("bike", "euler"));
		Assert.Equal("(0, 0, 0)", Show("bike", "velocity"));
		Assert.Contains("DrawRay", Do("collide bike 0 1"));
	}

	[Fact]
	public void BrakeIsHeldUntilATouchEndsOnIt () {
		Do("touch 50 50");
		Assert.Equal("on pressed", Show("game", "brake") + " " + Show("game", "brakeTexture"));
		Do("lift 50 150");
		Assert.Equal("on", Show("game", "brake"));
		Do("lift 50 50");
		Assert.Equal("off released", Show("game", "brake") + " " + Show("game", "brakeTexture"));
	}

	[Fact]
	public void CameraButtonStepsOncePerPressAndWrapsAndAWinForcesCameraFive () {
		foreach (string shown in new[] { "camera2", "camera3", "camera4", "camera1" }) {
			// Two touch frames and one lift form a single press. The test expects exactly one
			// camera step per press, wrapping from camera4 back to camera1.
			Do("touch 150 50", "touch 150 50", "lift 150 50");
			Assert.Equal(shown, Show("game", "cameras"));
		}
		Do("enter boat finish");
		Assert.Equal("True", Show("game", "win"));
		Assert.Equal("camera5", Show("game", "cameras"));
	}

	[Fact]
	public void BoatWaitsForTheStartAndThePauseButtonFreezesIt () {
		Assert.Equal("False kinematic", Show("game", "started") + " " + Show("game", "boat"));
		// wait 3.1 is 155 frames, which passes GameStart's 3 s delay.
		Do("wait 3.1");
		Assert.Equal("True free", Show("game", "started") + " " + Show("game", "boat"));
		// Crack reads the pause on the frame after the one that toggles it.
		Do("lift 250 50", "wait 0.02");
		Assert.Equal("True kinematic", Show("game", "paused") + " " + Show("game", "boat"));
		Do("lift 250 50", "wait 0.02");
		Assert.Equal("False free", Show("game", "paused") + " " + Show("game", "boat"));
	}

	[Fact]
	public void WallCrashEndsTheRun () {
		Do("wait 3.1");
		string said = Do("enter boat wall", "wait 0.1");
		Assert.Equal(new[] { "PlayOneShot crack", "Vibrate", "ParticleSystem.Play particles", "PlayOneShot nosound", "Play CarAn", "PlayOneShot collect" },
			said.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
		Assert.Equal("True kinematic off none camera1,deadcamera",
			string.Join(" ", new[] { "crash", "boat", "stones", "walksParent", "cameras" }.Select(key => Show("game", key))));
		Assert.True(Crack.FailGui);
		Assert.False(Find("brokeneffect").active);
	}

	[Fact]
	public void TimeRunsOutOnlyWhileTheRunGoes () {
		// Time spent paused does not count, so after 61 s paused, then 59 s running, the bar is
		// not yet empty. The extra 1.1 s carries it past the 60 s limit.
		Do("wait 3.1", "lift 250 50", "wait 61");
		Assert.Equal("False", Show("game", "timeOver"));
		Do("lift 250 50", "wait 59");
		Assert.Equal("False", Show("game", "timeOver"));
		Do("wait 1.1");
		Assert.Equal("True kinematic off none",
			string.Join(" ", new[] { "timeOver", "boat", "stones", "walksParent" }.Select(key => Show("game", key))));
	}

	[Fact]
	public void LightsBlinkThroughTheirMaterialsAndCarAnRunsAtItsSpeed () {
		Assert.Equal(3, Enumerable.Range(0, 10).Select(i => Do("wait 0.1") + Show("car", "lightsMaterial")).Distinct().Count());
		Assert.Equal("0.5", Show("game", "carAnSpeed"));
	}

	[Fact]
	public void TextThatIsNoCommandChangesNothingAndUnknownLinesAreAnswered () {
		Do("key m");
		// lightsMaterial changes as the lights blink, and area holds the typed text, so both are
		// cut away before the rest must match exactly.
		string car = Regex.Replace(Do("show"), "lightsMaterial=\\S+|area=\"[^\"]*\"", "");
		Do("type /colour red", "wait 0.1");
		Assert.Equal(car, Regex.Replace(Do("show"), "lightsMaterial=\\S+|area=\"[^\"]*\"", ""));
		Assert.Equal("unknown command: fly away", Do("fly away").Trim());
		// A missing value word raises IndexOutOfRangeException, which Run answers as an unknown
		// command.
		Assert.Equal("unknown command: axis Horizontal", Do("axis Horizontal").Trim());
	}
}
