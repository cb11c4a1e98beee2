// Stand-in for the Unity engine (namespace UnityEngine): math values, rendering parts as data
// (nothing is drawn), physics queries over box colliders, input, time, saved settings, the
// application, resources and gizmos. Only the members that the game calls, and what the host
// and tests need, are here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white => new Color(1, 1, 1);
		public static Color green => new Color(0, 1, 0);
		public static Color magenta => new Color(1, 0, 1);
		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material(string name) { this.name = name; }
		public Material(Material source) : this(source.name)
		{
			mainTexture = source.mainTexture;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex") mainTextureOffset = offset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material current;
		internal bool owned;

		/// <summary>The getter gives this renderer its own copy of the material, once.</summary>
		public Material material
		{
			get
			{
				if (!owned && current != null) { current = new Material(current); owned = true; }
				return current;
			}
			set { current = value; owned = false; }
		}

		public Material sharedMaterial => current;
	}

	/// <summary>A box the size of its transform's scale, centred on its position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>Looks straight along z: screen point (x, y) is world (x, y).</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.scene)
					if (go.active && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) =>
			Engine.Raycast(ray, out hitInfo, distance, layerMask);
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
	}

	public class ParticleEmitter : Component
	{
		public int particleCount;
		public void Emit() => particleCount++;
	}

	public enum KeyCode { Escape }

	/// <summary>The host sets the mouse and presses keys; a press or release shows for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool wasHeld;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key) => keys.Add(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !wasHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && wasHeld;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set => generator = new System.Random(value); }
		/// <summary>The upper bound is left out.</summary>
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	/// <summary>Saved settings, kept in memory for the run of the program.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public enum RuntimePlatform { OSXEditor, LinuxPlayer }

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>A player build, never the editor.</summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		/// <summary>Scene n replaces this one at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void Quit() => Engine.quit = true;
	}

	/// <summary>One asset object for a path within a scene, a fresh one after a level load.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (!loaded.TryGetValue(path, out Object asset)) loaded[path] = asset = Engine.assets?.Invoke(path);
			return asset;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Editor drawing: what is drawn is kept as lines of text.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static readonly List<string> drawn = new List<string>();
		public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add($"line {from} {to} {color}");
		public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add($"sphere {center} {radius} {color}");
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}
