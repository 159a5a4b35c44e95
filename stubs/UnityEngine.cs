// Stand-in for the Unity engine, not the engine: only the UnityEngine types and members that src/
// calls, each value kept in a field. No physics, rendering or sound: what the engine would show or
// play is written as one line to standard output. Engine.cs is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

public class Object {
	public string name;
	// A missing object tests false, as in if(!col).
	public static implicit operator bool (Object o) {
		// Only null tests false here, while Unity also treats a destroyed object as false.
		return (object)o != null;
	}
}

public class GameObject : Object {
	public string tag;
	public int layer;
	public bool active = true;
	internal readonly List<Component> components = new List<Component>();
	public Transform transform { get; private set; }
	public GameObject () : this(null) {
	}
	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.Objects.Add(this);
	}
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Component GetComponent (Type type) {
		return components.Find(type.IsInstanceOfType);
	}
	public T GetComponent<T> () where T : Component {
		return (T)GetComponent(typeof(T));
	}
	public Component AddComponent (Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}
	public T AddComponent<T> () where T : Component {
		return (T)AddComponent(typeof(T));
	}
	public void SetActiveRecursively (bool state) {
		active = state;
		foreach (Transform child in transform.children)
			child.gameObject.SetActiveRecursively(state);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
	public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
	public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }
	public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	public static void print (object message) {
		Console.WriteLine(message);
	}
	public void StartCoroutine (IEnumerator routine) {
		// Runs the routine to its first yield at once, as Unity does, but returns nothing where
		// Unity returns a Coroutine.
		Engine.Resume(this, routine);
	}
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds (float seconds) {
		this.seconds = seconds;
	}
}

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal readonly List<Transform> children = new List<Transform>();
	private Transform parentTransform;
	// A new parent keeps the world position and rotation, as the engine does.
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value) value.children.Add(this);
			position = p;
			rotation = r;
		}
	}
	public Vector3 position {
		get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
		set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
	}
	public Quaternion rotation {
		get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
		set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
	}
	public Vector3 localEulerAngles {
		get { return localRotation.eulerAngles; }
		set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
	}
	public void Rotate (Vector3 eulerAngles) {
		localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
	}
	public Vector3 TransformDirection (Vector3 direction) {
		return rotation * direction;
	}
	public Vector3 InverseTransformDirection (Vector3 direction) {
		return Quaternion.Inverse(rotation) * direction;
	}
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) {
		this.x = x;
		this.y = y;
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public static Vector3 operator + (Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}
	public static Vector3 operator - (Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}
	/// <summary>
	/// Trailing zeros are dropped, as in (0, 0.5, 0), while Unity prints a fixed count of decimals.
	/// The tests compare against this form.
	/// </summary>
	public override string ToString () {
		return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
	}
}

// Euler angles turn about z, then x, then y, in degrees.
public struct Quaternion {
	public float x, y, z, w;
	public Quaternion (float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}
	public static Quaternion Euler (float x, float y, float z) {
		return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
	}
	private static Quaternion Turn (float ax, float ay, float az, float degrees) {
		double half = degrees * Math.PI / 360;
		float s = (float)Math.Sin(half);
		return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
	}
	public static Quaternion Inverse (Quaternion q) {
		return new Quaternion(-q.x, -q.y, -q.z, q.w);
	}
	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
		return new Vector3(r.x, r.y, r.z);
	}
	public Vector3 eulerAngles {
		get {
			double ex = Math.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1));
			double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
			double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
			return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
		}
	}
	private static float Degrees (double radians) {
		return (float)((radians * 180 / Math.PI + 360) % 360);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a = 1) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
	public static Color clear { get { return new Color(0, 0, 0, 0); } }
	public static Color white { get { return new Color(1, 1, 1); } }
	/// <summary>
	/// Trailing zeros are dropped, as in RGBA(1, 0, 0, 1), unlike Unity's fixed-decimal output.
	/// </summary>
	public override string ToString () {
		return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
	}
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
	public bool Contains (Vector2 point) {
		return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}
}

public static class Mathf {
	public static float Clamp (float value, float min, float max) {
		return Math.Clamp(value, min, max);
	}
	public static float Clamp01 (float value) {
		return Math.Clamp(value, 0, 1);
	}
	public static float Abs (float f) {
		return Math.Abs(f);
	}
}

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
}

public enum TouchPhase { Began, Ended }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	public static int touchCount { get { return Engine.touches.Count; } }
	public static Touch GetTouch (int index) {
		return Engine.touches[index];
	}
	public static bool GetKeyDown (string name) {
		return Engine.keys.Contains(name);
	}
	/// <summary>
	/// An axis never set gives 0 here, while Unity throws for an axis that is not set up. The value
	/// applies at once, with no smoothing.
	/// </summary>
	public static float GetAxis (string axisName) {
		float value;
		Engine.axes.TryGetValue(axisName, out value);
		return value;
	}
	public static bool GetButton (string buttonName) {
		return Engine.buttons.Contains(buttonName);
	}
}

public class GUIStyle {
}

public enum ScaleMode { ScaleToFit }

public static class GUI {
	public static bool Button (Rect position, string text, GUIStyle style) {
		return Engine.click.HasValue && position.Contains(Engine.click.Value);
	}
	public static void Label (Rect position, string text, GUIStyle style) {
		Engine.Labels.Add(text);
	}
	public static string TextArea (Rect position, string text, GUIStyle style) {
		return Engine.TextArea = Engine.typed ?? text;
	}
	// A click on the slider picks the value at that point between its top and bottom ends.
	public static float VerticalSlider (Rect position, float value, float topValue, float bottomValue) {
		if (!Button(position, null, null)) return value;
		return topValue + (bottomValue - topValue) * (Engine.click.Value.y - position.y) / position.height;
	}
	/// <summary>
	/// Draws and records nothing.
	/// </summary>
	public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
	}
}

public static class Debug {
	public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		Console.WriteLine("DrawRay " + start + " " + dir + " " + color);
	}
}

public static class Application {
	public static void OpenURL (string url) {
		Console.WriteLine("OpenURL " + url);
	}
}

public static class iPhoneUtils {
	public static void Vibrate () {
		Console.WriteLine("Vibrate");
	}
}

public class Texture : Object {
}

public class Texture2D : Texture {
}

public class Material : Object {
	public Color color;
}

public class AudioClip : Object {
}

public class AnimationClip : Object {
}

public struct Bounds {
	public Vector3 size;
}

public class Mesh : Object {
	public Bounds bounds;
}

public class MeshFilter : Component {
	public Mesh mesh;
}

public class Renderer : Component {
	public bool enabled = true;
	public Material[] sharedMaterials = new Material[1];
	public Material sharedMaterial {
		get { return sharedMaterials[0]; }
		set { sharedMaterials[0] = value; }
	}
}

public class Rigidbody : Component {
	public float mass = 1;
	public float drag;
	public Vector3 centerOfMass;
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public bool isKinematic;
}

public class Collider : Component {
}

public class MeshCollider : Collider {
	public bool convex;
	public bool smoothSphereCollisions;
}

public struct JointSpring {
	public float spring, damper, targetPosition;
}

public struct WheelFrictionCurve {
	public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
}

public class WheelCollider : Collider {
	public float mass, radius, suspensionDistance;
	public JointSpring suspensionSpring;
	public WheelFrictionCurve forwardFriction, sidewaysFriction;
}

public struct ContactPoint {
	public Vector3 point, normal;
}

public class Collision {
	public GameObject gameObject;
	public Vector3 relativeVelocity;
	public ContactPoint[] contacts;
}

public class Camera : Behaviour {
}

public class GUITexture : Behaviour {
	public Texture texture;
	public Rect pixelInset;
	/// <summary>
	/// Tests only pixelInset, while Unity also places a GUITexture on screen by its transform's
	/// position.
	/// </summary>
	public bool HitTest (Vector2 screenPosition) {
		return pixelInset.Contains(screenPosition);
	}
}

public class AudioSource : Behaviour {
	public void PlayOneShot (AudioClip clip) {
		Console.WriteLine("PlayOneShot " + clip.name);
	}
}

public class AnimationState {
	public float speed = 1;
}

public class Animation : Behaviour {
	private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	/// <summary>
	/// An unknown name throws KeyNotFoundException here, while Unity returns null.
	/// </summary>
	public AnimationState this[string name] { get { return states[name]; } }
	public void AddClip (AnimationClip clip, string newName) {
		// The clip is ignored: only a state with speed 1 is stored under the new name.
		states[newName] = new AnimationState();
	}
	/// <summary>
	/// Prints the name instead of playing, and returns void where Unity returns a bool.
	/// </summary>
	public void Play (string animation) {
		Console.WriteLine("Play " + animation);
	}
}

public class ParticleSystem : Component {
	public void Play () {
		Console.WriteLine("ParticleSystem.Play " + gameObject.name);
	}
}
}
