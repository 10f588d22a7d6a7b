// Stand-in for the Unity engine's values, components, UI and scenes (not Unity itself): only what the
// game's scripts call. Nothing is drawn or heard; a body moves by its velocity alone (see Host).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		// A zero vector stays zero.
		public Vector2 normalized { get { return magnitude > 1e-5f ? this * (1f / magnitude) : zero; } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			float half = angle * (float)Math.PI / 360f;
			Vector3 unit = axis * (1f / (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
			Vector3 v = unit * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Rotates a point: q * p * q⁻¹.
		public static Vector3 operator *(Quaternion q, Vector3 p) {
			Quaternion r = q * new Quaternion(p.x, p.y, p.z, 0f) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
	}

	public class Material {
		public Color color = Color.white;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

		public Vector2 GetTextureOffset(string name) {
			offsets.TryGetValue(name, out Vector2 value);
			return value;
		}

		internal Material Copy() {
			Material copy = (Material)MemberwiseClone();
			copy.offsets = new Dictionary<string, Vector2>(offsets);
			return copy;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool ownCopy;

		// The first read gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (!ownCopy) sharedMaterial = sharedMaterial.Copy();
				ownCopy = true;
				return sharedMaterial;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public Color startColor = Color.white;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true once Play is called, unlike Unity, where it turns false when the
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }

		// There is no sound device here: nothing to play the clip on.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
		}
	}

	public class Rigidbody2D : Component {
		/// <summary>
		/// Only scripts change velocity here, unlike Unity, where gravity, drag and collisions also
		/// change it.
		/// </summary>
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
	}

	// The other side of a contact.
	public class Collision2D {
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D {
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) {
			Host.ignored.Add((collider1, collider2));
		}
	}
}

namespace UnityEngine.UI {

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager {
		internal static Scene active;
		// The host's part: raised as a scene loads, so that the host builds its objects.
		public static Action<Scene> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		// Both take effect at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) { Host.sceneToLoad = sceneBuildIndex; }
		public static void LoadScene(string sceneName) { Host.sceneToLoad = Array.IndexOf(Host.scenes, sceneName); }
	}
}
