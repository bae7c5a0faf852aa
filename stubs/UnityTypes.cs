// Stand-in for the Unity engine's value types and built-in components (UnityEngine, UnityEngine.UI):
// vectors, colours, maths, lights, materials, textures, sound, physics bodies, colliders, cameras,
// animation and the UI's Text and Image. Nothing is drawn or heard; bodies and animations move with time.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// A vector shorter than 0.00001 but not zero comes back unchanged, where Unity returns the
		/// zero vector.
		/// </summary>
		public Vector3 normalized { get { return magnitude > 0f ? this * (1f / magnitude) : this; } }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Vector4 {
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4 (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public override string ToString () {
			return string.Format("({0}, {1}, {2}, {3})", x, y, z, w);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }

		public override string ToString () {
			return string.Format("RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString () {
			return string.Format("({0}, {1}, {2}x{3})", x, y, width, height);
		}
	}

	public static class Mathf {
		public static float Round (float f) {
			return (float)Math.Round(f);
		}

		public static int RoundToInt (float f) {
			return (int)Math.Round(f);
		}

		public static float Floor (float f) {
			return (float)Math.Floor(f);
		}

		public static int FloorToInt (float f) {
			return (int)Math.Floor(f);
		}

		public static int CeilToInt (float f) {
			return (int)Math.Ceiling(f);
		}

		public static float Max (float a, float b) {
			return Math.Max(a, b);
		}

		public static float Clamp (float value, float min, float max) {
			return Math.Min(Math.Max(value, min), max);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}

	public enum HideFlags {
		None,
		DontSave
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {
		}
	}

	public class HideInInspectorAttribute : Attribute {
	}

	public class ExecuteInEditModeAttribute : Attribute {
	}

	public class AddComponentMenuAttribute : Attribute {
		public AddComponentMenuAttribute (string menuName) {
		}
	}

	public class Texture : Object {
	}

	// Blank: pixels are not kept, as nothing is drawn.
	public class Texture2D : Texture {
		public Texture2D (int width, int height) {
		}

		public void SetPixel (int x, int y, Color color) {
		}

		public void Apply () {
		}
	}

	public class RenderTexture : Texture {
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetFloat (string name, float value) {
			values[name] = value;
		}

		public void SetVector (string name, Vector4 value) {
			values[name] = value;
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
		public Vector2[] uv2;
	}

	public static class Graphics {
		// The renderer's part: nothing is drawn here.
		public static void Blit (Texture source, RenderTexture dest, Material mat) {
		}
	}

	public class Renderer : Component {
		Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } }
	}

	public class Light : Behaviour {
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Play leaves this false, where Unity's isPlaying turns true while a clip plays.
		/// </summary>
		public bool isPlaying;

		// No sound here: nothing plays.
		public void Play () {
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Texture texture;
		public Color color;
	}

	public class Camera : Behaviour {
		public float farClipPlane = 1000f;
		public static Camera main {
			get {
				GameObject o = Engine.objects.Find(g => g.tag == "MainCamera" && g.activeInHierarchy);
				return o ? o.GetComponent<Camera>() : null;
			}
		}
	}

	public class Collider : Component {
	}

	public class CharacterController : Collider {
	}

	public class NavMeshAgent : Behaviour {
	}

	// Moves its object by its velocity; forces change the velocity. There is no gravity and no collision.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce (Vector3 force) {
			velocity = velocity + force * Time.deltaTime;
		}

		internal override void Step (float dt) {
			transform.position = transform.position + velocity * dt;
		}
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public string name;
		public float time;
		public float length;
		public float speed = 1f;
	}

	// Plays one clip at a time, once: its time runs by time x speed and it stops at its end.
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		/// <summary>
		/// An unknown name throws KeyNotFoundException, where Unity returns null.
		/// </summary>
		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip (AnimationClip clip, string newName) {
			states[newName] = new AnimationState { name = newName, length = clip.length };
		}

		public bool IsPlaying (string name) {
			return playing != null && playing.name == name;
		}

		/// <summary>
		/// The switch is instant, without the blend over time that Unity's CrossFade makes.
		/// </summary>
		public void CrossFade (string name) {
			if (!IsPlaying(name)) {
				playing = states[name];
				playing.time = 0f;
			}
		}

		internal override void Step (float dt) {
			if (playing != null) {
				playing.time += dt * playing.speed;
				if (playing.time >= playing.length) {
					playing = null;
				}
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Image : MonoBehaviour {
		public Color color = Color.white;
	}
}
