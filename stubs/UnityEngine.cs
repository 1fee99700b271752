// Stand-in for the Unity engine's object model (UnityEngine): objects, components, transforms,
// scripts, coroutines, scenes and the frame loop, as ../shared/ENGINE.md describes them. It keeps
// only the state that the game's scripts and the player read back; the engine itself is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.ScheduleDestroy(obj, t);

		public static void DontDestroyOnLoad(Object target) => Engine.Owner(target).keep = true;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Copy(Engine.Owner(original));
			copy.transform.position = position;
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components.First(c => c.GetType() == original.GetType());
		}

		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public override string ToString() => name + " (" + GetType().FullName + ")";
	}

	public sealed class GameObject : Object
	{
		string objectName;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		internal bool active = true, keep, isPrefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			objectName = name;
			isPrefab = Engine.buildingPrefab;
			// Every object gets a RectTransform here, even one outside a canvas; in Unity a plain
			// new GameObject gets a Transform.
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			if (!isPrefab) Engine.objects.Add(this);
		}

		public override string name { get => objectName; set => objectName = value; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && !isPrefab && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			// Only Awake is run on activation here. Unity also calls OnEnable on activation and
			// OnDisable when an object is deactivated.
			if (value) Engine.AwakeTree(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script && activeInHierarchy && !Engine.buildingScene) Engine.Awake(script);
			return component;
		}

		public void SendMessage(string methodName) => Engine.Send(this, methodName, false, null);
		public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, true, value);

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.Live().FirstOrDefault(o => Engine.Matches(o.transform, path, path.Length - 1));
		}

		public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// World position here is the plain sum of local positions up the chain, ignoring
			// rotation and scale. Unity applies each parent's full transform.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine, owner = this, frame = Engine.frame };
			if (Engine.Advance(coroutine)) Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal int frame;
		internal double resumeAt;
	}

	/// <summary>
	/// The stand-in's own driver, which the player and the tests use: scenes and prefabs, frames,
	/// buttons and the log. Not part of the engine's API.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Every Step advances time by exactly this amount, a fixed 30 frames a second; Unity's
		/// frame time varies with the real frame rate.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		public static readonly List<string> Errors = new List<string>();
		public static TextWriter Out = Console.Out;
		public static TextWriter Log = Console.Error;
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		internal static bool buildingScene, buildingPrefab;
		internal static int frame;
		internal static double time;
		internal static string pendingLevel, loadedLevel = string.Empty;

		/// <summary>Ends the world: no objects, prefabs, scenes or errors; prefs read anew.</summary>
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); destroys.Clear(); Scenes.Clear(); Prefabs.Clear(); Errors.Clear();
			frame = 0; time = 0; pendingLevel = null; loadedLevel = string.Empty; QuitRequested = false;
			Input.Clear();
			PlayerPrefs.Load();
		}

		/// <summary>Builds a prefab: its objects are never found, awoken or updated.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			buildingPrefab = true;
			try { return build(); } finally { buildingPrefab = false; }
		}

		public static void LoadLevel(string name)
		{
			if (!Scenes.ContainsKey(name)) { LogError("Level '" + name + "' has no builder"); return; }
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(o);
			buildingScene = true;
			try { Scenes[name](); } finally { buildingScene = false; }
			loadedLevel = name;
			foreach (GameObject o in Live()) AwakeTree(o);
		}

		/// <summary>One frame; a button pressed in it is handled after the pending Starts, as the event system does.</summary>
		public static void Step(GameObject pressed = null)
		{
			frame++;
			time += FrameTime;
			List<MonoBehaviour> pending;
			while ((pending = Scripts().Where(s => s.awoken && !s.started).ToList()).Count > 0)
				foreach (MonoBehaviour s in pending.Where(s => !s.started && Alive(s))) { s.started = true; Call(s, "Start"); }
			if (pressed) pressed.GetComponent<UI.Button>().onClick.Invoke();
			foreach (MonoBehaviour s in Scripts().Where(s => s.started).ToList())
				if (Alive(s)) Call(s, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.frame < frame && c.resumeAt <= time + 1e-6 && (!Alive(c.owner) || !Advance(c))) coroutines.Remove(c);
			foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList()) { destroys.Remove(d); DestroyNow(d.target); }
			Input.Clear();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadLevel(level); }
		}

		/// <summary>The live root objects, in creation order.</summary>
		public static IEnumerable<GameObject> Roots() => objects.Where(o => o.transform.parent == null).ToList();

		public static void LogError(string message)
		{
			Errors.Add(message);
			Console.Error.WriteLine("ERROR " + message);
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

		static IEnumerable<MonoBehaviour> Scripts() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static bool Alive(MonoBehaviour s) => s && s.gameObject.activeInHierarchy;

		internal static bool Matches(Transform t, string[] path, int i) =>
			t != null && t.name == path[i] && (i == 0 || Matches(t.parent, path, i - 1));

		internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

		internal static void Awake(MonoBehaviour script)
		{
			if (script.awoken) return;
			script.awoken = true;
			Call(script, "Awake");
		}

		internal static void AwakeTree(GameObject root)
		{
			if (buildingScene || !root.activeInHierarchy) return;
			foreach (MonoBehaviour s in root.components.OfType<MonoBehaviour>().ToList()) Awake(s);
			foreach (Transform child in root.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		static MethodInfo Method(Type type, string name, int parameters) =>
			type == null ? null : type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters) ?? Method(type.BaseType, name, parameters);

		static void Call(MonoBehaviour script, string name)
		{
			MethodInfo m = Method(script.GetType(), name, 0);
			if (m != null) Guard(() => m.Invoke(script, null));
		}

		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}

		internal static void Send(GameObject target, string name, bool hasValue, object value)
		{
			bool received = false;
			foreach (MonoBehaviour s in target.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Method(s.GetType(), name, hasValue ? 1 : 0) ?? Method(s.GetType(), name, hasValue ? 0 : 1);
				if (m == null) continue;
				received = true;
				Type type = m.GetParameters().FirstOrDefault()?.ParameterType;
				object[] args = type == null ? null : new[] { value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type) };
				Guard(() => m.Invoke(s, args));
			}
			if (!received) LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		internal static bool Advance(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more) return false;
			c.frame = frame;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, including a
			// Coroutine, resumes it the next frame. Unity waits for a yielded Coroutine to finish.
			c.resumeAt = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
			return true;
		}

		internal static void ScheduleDestroy(Object target, float t)
		{
			if (target) destroys.Add((target, time + t));
		}

		static void DestroyNow(Object target)
		{
			if (!target) return;
			// Scripts get no OnDestroy call here, unlike in Unity.
			target.destroyed = true;
			if (target is Component c)
			{
				c.gameObject.components.Remove(c);
				return;
			}
			var o = (GameObject)target;
			foreach (Transform child in o.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (Component component in o.components) component.destroyed = true;
			o.transform.parent?.children.Remove(o.transform);
			objects.Remove(o);
		}

		/// <summary>
		/// Instantiate: copies the hierarchy with every component and its fields; references inside
		/// the original point at their copies.
		/// </summary>
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>().ToList()) Remap(c, map);
			AwakeTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			((RectTransform)copy.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and unserialized ones too, and a
				// list or array is shared with the original. Unity's Instantiate copies only
				// serialized fields and gives the clone its own lists and arrays.
				var clone = (Component)c.ShallowCopy();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script) script.awoken = script.started = false;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (value is UnityEvent e) f.SetValue(c, e.Copy(map));
				}
		}
	}
}
