// Stand-in for the Unity engine (not Unity itself): only the API that the game's scripts call, run for
// real on this machine. Class Host, at the end, is the host's part: frames, scenes, prefabs, mouse, contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// Copies the object and each of its components, field values as they are.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			Host.Awake(copy);
			return copy as T;
		}

		// Done at the end of the frame, or once t seconds have passed.
		public static void Destroy(GameObject obj, float t = 0f) {
			Host.destroys.Add((obj, Host.now + t));
		}

		public static void DestroyImmediate(GameObject obj) {
			Host.Remove(obj);
		}

		// False once destroyed.
		public static implicit operator bool(Object exists) {
			return (object)exists != null && !exists.destroyed;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, prefab;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
		}

		public Transform transform { get; } = new Transform();
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public void SetActive(bool value) {
			active = value;
			Host.Awake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			Host.Awake(this);
			return component;
		}

		// The first component of type T, subclasses included.
		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Host.Resume(new Host.Routine { owner = this, body = routine });
		}

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)Host.Send(this, methodName));
		}

		public void StopAllCoroutines() {
			Host.routines.RemoveAll(r => r.owner == this);
		}
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		// Turns by angle degrees about the axis through point.
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get { return (float)(Host.now - Host.levelStart); } }
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static int pressedFrame = -1;

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && pressedFrame == Host.frameCount;
		}
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	// Kept for the run; unset keys read 0 or "".
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) {
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}

		public static string GetString(string key) {
			return values.TryGetValue(key, out object value) && value is string text ? text : "";
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Random {
		static System.Random source = new System.Random();

		// A value between the bounds, given either way round.
		public static float Range(float min, float max) {
			return min + (float)source.NextDouble() * (max - min);
		}
	}

	// The host's part, not Unity's API: what the engine does around the scripts.
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(GameObject obj, double at)> destroys = new List<(GameObject, double)>();
		internal static List<Routine> routines = new List<Routine>();
		internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		internal static double now, levelStart;
		internal static int frameCount, sceneToLoad = -1;
		internal static string[] scenes;
		static bool building;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double at;
		}

		// The objects of the loaded scene.
		public static IReadOnlyList<GameObject> Scene { get { return objects; } }

		// Starts the game with the scenes' names in build order, and loads scene 0.
		public static void Start(params string[] buildOrder) {
			now = frameCount = 0;
			Input.pressedFrame = -1;
			scenes = buildOrder;
			Load(0);
		}

		// An asset: its scripts get no messages, and scene loads leave it.
		public static GameObject Prefab(string name) {
			GameObject asset = new GameObject(name) { prefab = true };
			objects.Remove(asset);
			return asset;
		}

		// The left button goes down in the next frame.
		public static void PressMouse() {
			Input.pressedFrame = frameCount + 1;
		}

		// A contact as the physics engine reports it, unless a collider is off or the pair is ignored.
		public static void Contact(GameObject a, GameObject b) {
			Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
			if (!a || !b || !a.active || !b.active || ca == null || cb == null || !ca.enabled || !cb.enabled
				|| ignored.Contains((ca, cb)) || ignored.Contains((cb, ca))) return;
			Touch(a, b, cb);
			Touch(b, a, ca);
		}

		// Each script of one side hears of the other side.
		static void Touch(GameObject self, GameObject other, Collider2D otherCollider) {
			foreach (MonoBehaviour m in self.components.OfType<MonoBehaviour>().ToArray()) {
				Send(m, "OnCollisionEnter2D", new Collision2D { gameObject = other, collider = otherCollider });
			}
		}

		public static void Run(float seconds, float deltaTime = 0.02f) {
			for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 0.02f) {
			frameCount++;
			now += deltaTime;
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour m in Scripts(false)) {
				m.started = true;
				Send(m, "Start");
			}
			foreach (MonoBehaviour m in Scripts(true)) Send(m, "FixedUpdate");
			foreach (GameObject go in objects.ToArray()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (go.active && body != null) go.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0f) * deltaTime;
			}
			foreach (MonoBehaviour m in Scripts(true)) Send(m, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (frameCount < r.frame || now < r.at) continue;
				routines.Remove(r);
				Resume(r);
			}
			foreach (MonoBehaviour m in Scripts(true)) Send(m, "LateUpdate");
			foreach (var due in destroys.ToArray()) {
				if (due.at > now) continue;
				destroys.Remove(due);
				Remove(due.obj);
			}
			if (sceneToLoad >= 0) Load(sceneToLoad);
		}

		// Enabled scripts of live, active objects, each checked as its turn comes.
		static IEnumerable<MonoBehaviour> Scripts(bool started) {
			return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray())
				.Where(m => m.started == started && m.enabled && m.gameObject.active && !m.destroyed);
		}

		// Calls the script's method of that name, private ones included.
		internal static object Send(MonoBehaviour script, string message, params object[] args) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs a coroutine to its next yield, and queues it for the frame it waits for.
		internal static void Resume(Routine r) {
			if (r.owner.destroyed || !r.owner.gameObject.active || !r.body.MoveNext()) return;
			r.frame = frameCount + 1;
			r.at = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
			routines.Add(r);
		}

		// Awake, once, for the scripts of an active scene object; held back while a scene is built.
		internal static void Awake(GameObject go) {
			if (building || go.prefab || !go.active || go.destroyed) return;
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (m.awoken) continue;
				m.awoken = true;
				Send(m, "Awake");
			}
		}

		internal static void Remove(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		static void Load(int index) {
			foreach (GameObject go in objects.ToArray()) Remove(go);
			destroys.Clear();
			routines.Clear();
			sceneToLoad = -1;
			levelStart = now;
			SceneManager.active = new Scene { name = scenes[index], buildIndex = index };
			building = true;
			SceneManager.sceneLoaded?.Invoke(SceneManager.active);
			building = false;
			foreach (GameObject go in objects.ToArray()) Awake(go);
		}
	}
}
