// Stand-in for the Unity engine (namespace UnityEngine): scene objects, components and
// transforms as plain data. Nothing is drawn; the host builds scenes and steps frames through
// Engine. Only the members that the game calls, and what the host and tests need, are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !Gone(o);
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && Gone(this);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Clones a GameObject, or a component's GameObject, with its children and components;
		/// references inside the original point into the clone. Awake runs on the clone at once.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Copy(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (Object copy in map.Values)
				if (copy is Component c && !(c is Transform)) Remap(c, map);
			clone.transform.position = position;
			if (!Engine.loading)
				foreach (GameObject go in clone.Hierarchy().Where(g => g.active)) Engine.Wake(go);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.Attach(parent);
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var copy = (Component)c.MemberwiseClone();
				copy.awoken = false;
				if (copy is MonoBehaviour b) b.started = false;
				if (copy is Renderer r) r.owned = false;
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
					| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(copy);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) field.SetValue(copy, mapped);
					else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
					{
						var copied = (Object[])array.Clone();
						for (int i = 0; i < copied.Length; i++)
							if (copied[i] != null && map.TryGetValue(copied[i], out Object m)) copied[i] = m;
						field.SetValue(copy, copied);
					}
				}
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);

		public static void DestroyImmediate(Object obj) => Engine.Remove(obj);
	}

	/// <summary>A scene object. Each object has its own active flag, as in Unity 3.</summary>
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.active && g.name == name);

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>Adds the component type of that name, from the game or the stand-ins.</summary>
		public Component AddComponent(string className) =>
			AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (active && inScene && !Engine.loading) Engine.Wake(this);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Sets this object and all below it active or inactive; an object that becomes
		/// active gets Awake (the first time) and OnEnable.</summary>
		public void SetActiveRecursively(bool state)
		{
			var changed = Hierarchy().Where(g => g.active != state).ToList();
			foreach (GameObject go in changed) go.active = state;
			if (state && inScene && !Engine.loading)
				foreach (GameObject go in changed) Engine.Wake(go);
		}

		/// <summary>Calls the named method on each of this object's scripts that has it.</summary>
		public void SendMessage(string method, params object[] args)
		{
			foreach (Component c in components.OfType<MonoBehaviour>().ToList()) Engine.Send(c, method, args);
		}

		internal IEnumerable<GameObject> Hierarchy() =>
			new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Hierarchy()));
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.GetComponent<Collider>();
		public Camera camera => gameObject.GetComponent<Camera>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		/// <summary>Runs the routine up to its first yield now; it goes on each frame, or after a
		/// WaitForSeconds, while this object lives and is active.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });

		public static void print(object message) => Console.WriteLine(message);
	}

	/// <summary>Position and scale; a child's position follows its parent's.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set { Vector3 keep = position; Attach(value); position = keep; }
		}

		internal void Attach(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
