// A plain stand-in for the Unity engine, which can't run here: only the members the game's scripts
// call, enough that they really run. Engine is the host's side: a scene, its frames and its messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(GameObject obj, float at)> doomed = new List<(GameObject, float)> ();

		public static void NewScene () {
			objects.Clear ();
			doomed.Clear ();
			Time.time = 0;
		}

		// One frame: due objects go, Start runs once on each behaviour of an active object, then Update.
		public static void Frame (float deltaTime, params Touch[] touches) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.touches = touches;
			foreach (var d in doomed.Where (d => d.at <= Time.time).ToList ()) {
				doomed.Remove (d);
				d.obj.Remove ();
			}
			var behaviours = objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var b in behaviours)
				if (b.gameObject.active && !b.started) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (var b in behaviours)
				if (b.gameObject.active && b.started)
					Send (b, "Update");
		}

		// Calls the named method, private ones too, with the arguments when it takes any.
		public static void Send (MonoBehaviour b, string message, params object[] args) {
			var m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
		}
	}

	public class Object {
		public static void Destroy (GameObject obj, float t) {
			Engine.doomed.Add ((obj, Time.time + t));
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			copy.SetActive (original.activeSelf);
			copy.transform.position = position;
			copy.transform.localEulerAngles = rotation.eulerAngles;
			return copy;
		}
	}

	public class GameObject : Object {
		public string name, tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;
		internal bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInParent<T> () {
			for (var t = transform; t != null; t = t.parent)
				foreach (var c in t.gameObject.components.OfType<T> ())
					return c;
			return default;
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.active && o.name == name);

		internal void Remove () {
			Engine.objects.Remove (this);
			transform.parent = null;
			foreach (var child in transform.children.ToList ())
				child.gameObject.Remove ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		// On each behaviour of this object, then of each parent in turn.
		public void SendMessageUpwards (string methodName, object value = null) {
			for (var t = transform; t != null; t = t.parent)
				foreach (var b in t.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					Engine.Send (b, methodName, value);
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		Vector3 angles;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 position;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		// Read back from 0 to 360, as the engine does.
		public Vector3 localEulerAngles {
			get => new Vector3 ((angles.x % 360 + 360) % 360, (angles.y % 360 + 360) % 360, (angles.z % 360 + 360) % 360);
			set => angles = value;
		}

		public Transform FindChild (string name) => children.FirstOrDefault (c => c.gameObject.name == name);

		// Pitch about x (+x looks down), then yaw about y (+y turns right); the scripts never roll.
		public Vector3 TransformDirection (Vector3 d) {
			float p = angles.x * MathF.PI / 180, w = angles.y * MathF.PI / 180;
			float y = d.y * MathF.Cos (p) - d.z * MathF.Sin (p), z = d.y * MathF.Sin (p) + d.z * MathF.Cos (p);
			return new Vector3 (d.x * MathF.Cos (w) + z * MathF.Sin (w), y, z * MathF.Cos (w) - d.x * MathF.Sin (w));
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Only the coroutines that nothing starts call this.
		public void StartCoroutine (IEnumerator routine) => throw new NotSupportedException ("no coroutines here");
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) { }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60, farClipPlane = 1000;

		public static Camera main => Engine.objects.FirstOrDefault (o => o.active && o.tag == "MainCamera")?.GetComponent<Camera> ();

		// From the camera through that pixel, for a view fieldOfView degrees high.
		public Ray ScreenPointToRay (Vector2 p) {
			float k = MathF.Tan (fieldOfView * MathF.PI / 360) / (Screen.height / 2f);
			return new Ray (transform.position, transform.TransformDirection (new Vector3 ((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, 1)));
		}
	}

	// A box of the given size around its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public static class Physics {
		// The nearest collider the ray meets on an active object whose layer is in the mask.
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = default;
			foreach (var c in Engine.objects.Where (o => o.active && (layerMask >> o.layer & 1) == 1).SelectMany (o => o.components.OfType<Collider> ())) {
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float t1 = (c.transform.position[i] - c.size[i] / 2 - ray.origin[i]) / ray.direction[i];
					float t2 = (c.transform.position[i] + c.size[i] / 2 - ray.origin[i]) / ray.direction[i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far) {
					maxDistance = near;
					hit = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
				}
			}
			return hit.collider != null;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction * (1 / direction.magnitude);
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

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float k) => new Vector3 (a.x * k, a.y * k, a.z * k);
	}

	// Only the direction a copy faces, as the angles localEulerAngles takes.
	public struct Quaternion {
		internal Vector3 eulerAngles;

		public static Quaternion LookRotation (Vector3 forward) => new Quaternion {
			eulerAngles = new Vector3 (-MathF.Asin (forward.y / forward.magnitude), MathF.Atan2 (forward.x, forward.z), 0) * (180 / MathF.PI)
		};
	}

	public struct Color {
		public float r, g, b, a;

		public static Color red => new Color { r = 1, a = 1 };
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c) => new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f };
	}

	// Plays one clip at a time; every clip of a component lasts length seconds of game time.
	public class Animation : Behaviour {
		public float length = 1;
		string clip;
		float end;

		public void Play (string name) {
			clip = name;
			end = Time.time + length;
		}

		public bool IsPlaying (string name) => clip == name && Time.time < end;
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public struct Touch {
		public Vector2 position, deltaPosition;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;

		public static Touch GetTouch (int index) => touches[index];
	}

	public static class Screen {
		public static int width => 800;
		public static int height => 480;
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
		public static float DeltaAngle (float current, float target) => ((target - current) % 360 + 540) % 360 - 180;

		// A critically damped spring toward target, solved exactly over one frame.
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime) {
			float w = 2 / smoothTime, k = (currentVelocity + w * (current - target)) * Time.deltaTime, e = MathF.Exp (-w * Time.deltaTime);
			currentVelocity = (currentVelocity - w * k) * e;
			return target + (current - target + k) * e;
		}
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	// Sound, effects and the GUI are the renderer's and the device's part: nothing to do here.
	public class ParticleSystem : Component {
		public void Play () { }
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) { }
	}

	public class AudioClip : Object { }

	public class GUI { }
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color;
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager { }
}
