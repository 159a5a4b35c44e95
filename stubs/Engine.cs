// The engine's part, for the host that runs the scripts; a stand-in, not the Unity engine. It holds
// the scene's GameObjects, runs a frame of 0.02 s of game time, and takes the input that the next
// frame reads: keys, touches, the click and typed text last one frame, axes and buttons hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public static readonly List<GameObject> Objects = new List<GameObject>();
	// What GUI.Label and GUI.TextArea drew in the last frame (TextArea is null when none was drawn).
	public static readonly List<string> Labels = new List<string>();
	public static string TextArea;
	internal static readonly HashSet<string> keys = new HashSet<string>();
	internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
	internal static readonly HashSet<string> buttons = new HashSet<string>();
	internal static readonly List<Touch> touches = new List<Touch>();
	internal static Vector2? click;
	internal static string typed;
	private static readonly List<Routine> routines = new List<Routine>();
	private static int frames;

	private class Routine {
		public MonoBehaviour owner;
		public IEnumerator steps;
		public float resumeAt;
	}

	// A new scene: no objects, no input held, no coroutines waiting.
	public static void Load () {
		Objects.Clear();
		axes.Clear();
		buttons.Clear();
		routines.Clear();
	}

	public static void Key (string name) { keys.Add(name); }
	public static void Axis (string name, float value) { axes[name] = value; }
	public static void Button (string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
	public static void Touch (float x, float y, TouchPhase phase) { touches.Add(new Touch { position = new Vector2(x, y), phase = phase }); }
	public static void Click (float x, float y) { click = new Vector2(x, y); }
	public static void Type (string text) { typed = text; }

	// Sends a message such as OnTriggerEnter to every behaviour on the object.
	public static void Send (GameObject target, string message, object argument) {
		foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
			Call(b, message, argument);
	}

	public static void Frame () {
		Time.deltaTime = 0.02f;
		Time.time = (float)(frames++ * 0.02);
		MonoBehaviour[] scene = Objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		foreach (MonoBehaviour b in scene)
			if (Live(b) && !b.started) {
				b.started = true;
				Call(b, "Awake");
				Call(b, "Start");
			}
		Each(scene, "Update");
		foreach (Routine r in routines.ToArray())
			if (r.resumeAt <= Time.time && Live(r.owner)) {
				routines.Remove(r);
				Resume(r.owner, r.steps);
			}
		Each(scene, "LateUpdate");
		Labels.Clear();
		TextArea = null;
		Each(scene, "OnGUI");
		keys.Clear();
		touches.Clear();
		click = null;
		typed = null;
	}

	// Runs the routine to its next yield; a WaitForSeconds holds it for that much game time.
	internal static void Resume (MonoBehaviour owner, IEnumerator steps) {
		if (!steps.MoveNext()) return;
		WaitForSeconds wait = steps.Current as WaitForSeconds;
		routines.Add(new Routine { owner = owner, steps = steps, resumeAt = Time.time + (wait == null ? Time.deltaTime : wait.seconds) });
	}

	private static bool Live (MonoBehaviour b) {
		return b.enabled && b.gameObject.active;
	}

	private static void Each (MonoBehaviour[] scene, string method) {
		foreach (MonoBehaviour b in scene)
			if (Live(b) && b.started) Call(b, method);
	}

	private static void Call (MonoBehaviour b, string method, params object[] args) {
		MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}
}
