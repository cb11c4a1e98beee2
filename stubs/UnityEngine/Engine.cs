// Stand-in for the Unity engine's player loop: loading a scene, the script messages, frames,
// coroutines, Invoke, triggers and mouse hover. The host (example/) sets the scene builder and
// the assets, sets the input and steps frames; the game's scripts never call Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Set by the host: builds scene n in code.</summary>
		public static Action<int> sceneBuilder;
		/// <summary>Set by the host: makes the asset for a Resources path, or null.</summary>
		public static Func<string, Object> assets;
		/// <summary>Set by Application.Quit: the host ends its loop.</summary>
		public static bool quit;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Collider hovered;
		internal static bool loading;
		internal static int? pendingLevel;
		static int frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int nextFrame;
			public float wakeTime;
		}

		/// <summary>The active objects of the scene, in the order they were made.</summary>
		public static IEnumerable<GameObject> objects => scene.Where(g => g.active).ToList();

		/// <summary>Takes the asset out of the scene: a prefab that only Instantiate copies in.</summary>
		public static GameObject Asset(GameObject prefab)
		{
			foreach (GameObject go in prefab.Hierarchy()) { go.inScene = false; scene.Remove(go); }
			return prefab;
		}

		/// <summary>Replaces the scene with scene n, then Awake and OnEnable for its active objects.</summary>
		public static void LoadLevel(int n)
		{
			foreach (GameObject go in scene.ToList()) Remove(go);
			routines.Clear();
			invokes.Clear();
			touching.Clear();
			hovered = null;
			Resources.loaded.Clear();
			pendingLevel = null;
			Application.loadedLevel = n;
			loading = true;
			try { sceneBuilder(n); }
			finally { loading = false; }
			foreach (GameObject go in scene.ToList()) if (go.active) Wake(go);
		}

		/// <summary>One frame of dt seconds: Start, Update, Invoke, coroutines, triggers, mouse hover,
		/// then the destroys and a level load asked for during the frame.</summary>
		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt;
			Time.time += dt;
			var behaviours = scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b)) Send(b, "Update");
			foreach (var call in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(call);
				if (Live(call.owner)) Send(call.owner, call.method);
			}
			foreach (Routine r in routines.ToList())
				if (r.nextFrame <= frame && r.wakeTime <= Time.time) { routines.Remove(r); Resume(r); }
			Triggers();
			Hover();
			foreach (Object o in doomed.ToList()) Remove(o);
			doomed.Clear();
			Input.wasHeld = Input.mouseHeld;
			Input.keys.Clear();
			if (pendingLevel.HasValue) LoadLevel(pendingLevel.Value);
		}

		static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.active && b.gameObject.inScene;

		internal static void Resume(Routine r)
		{
			if (!Live(r.owner)) return;
			try
			{
				if (!r.body.MoveNext()) return;
			}
			catch (Exception e) { Report(e); return; }
			r.nextFrame = frame + 1;
			r.wakeTime = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		/// <summary>Awake (the first time) and OnEnable for the components of an object that is now active.</summary>
		internal static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
				if (c is Behaviour b && b.enabled && go.active) Send(c, "OnEnable");
			}
		}

		/// <summary>Calls a script message, public or private, by name; an exception is printed and
		/// the frame goes on, as in Unity.</summary>
		internal static void Send(Component target, string method, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), method, args.Length) ?? Find(target.GetType(), method, 0);
			if (m == null) return;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Find(Type type, string name, int count)
		{
			if (methods.TryGetValue((type, name, count), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
			return methods[(type, name, count)] = found;
		}

		static void Report(Exception e) =>
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

		internal static void Remove(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (GameObject g in go.Hierarchy().ToList())
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					scene.Remove(g);
				}
				go.transform.Attach(null);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static IEnumerable<Collider> Colliders() =>
			scene.Where(g => g.active).Select(g => g.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToList();

		/// <summary>The nearest enabled collider on the mask's layers that the ray meets within the distance.</summary>
		internal static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0))
			{
				Vector3 centre = c.transform.position, half = c.transform.lossyScale / 2;
				float front = centre.z - Math.Abs(half.z), d = front - ray.origin.z;
				if (Math.Abs(ray.origin.x - centre.x) <= Math.Abs(half.x) && Math.Abs(ray.origin.y - centre.y) <= Math.Abs(half.y)
					&& d >= 0 && d <= distance && d < hit.distance)
					hit = new RaycastHit { transform = c.transform, collider = c, distance = d, point = new Vector3(ray.origin.x, ray.origin.y, front) };
			}
			return hit.transform != null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = (a.transform.lossyScale + b.transform.lossyScale) / 2;
			return Math.Abs(d.x) < Math.Abs(s.x) && Math.Abs(d.y) < Math.Abs(s.y) && Math.Abs(d.z) < Math.Abs(s.z);
		}

		/// <summary>OnTriggerEnter(other) for the scripts of an object whose collider starts to overlap another.</summary>
		static void Triggers()
		{
			var all = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all.Where(c => c.gameObject.components.Any(s => Find(s.GetType(), "OnTriggerEnter", 1) != null)))
				foreach (Collider b in all)
					if (a != b && Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
						a.gameObject.SendMessage("OnTriggerEnter", b);
			touching = now;
		}

		/// <summary>OnMouseEnter and OnMouseExit for the collider under the mouse.</summary>
		static void Hover()
		{
			Camera camera = Camera.main;
			if (camera == null) return;
			Collider now = Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.MaxValue, -1) ? hit.collider : null;
			if (now == hovered) return;
			if (hovered != null) hovered.gameObject.SendMessage("OnMouseExit");
			hovered = now;
			if (now != null) now.gameObject.SendMessage("OnMouseEnter");
		}
	}
}
