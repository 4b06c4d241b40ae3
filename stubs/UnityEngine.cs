// Stand-in for Unity's engine (UnityEngine): the object model the scripts use (Object, GameObject,
// Component, MonoBehaviour, Transform) and, in Engine, Unity's frame loop on a simulated clock.
// Only the members the scripts call; Engine is the driver for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// ToString gives only the name here; Unity's Object.ToString adds the type in parentheses
		/// after it.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original); }

		public static Object FindObjectOfType(Type type) { return Engine.FindObjectOfType(type); }

		/// <summary>
		/// Here the flag goes on the root of the target's hierarchy; Unity's DontDestroyOnLoad acts
		/// only on root objects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { Engine.Root(target).kept = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, prefab, kept;
		public string tag = "Untagged";

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			Engine.objects.Add(this);
			// Every new object here gets a RectTransform, which also serves as its Transform at
			// index 0; in Unity a plain new GameObject gets a Transform, not a RectTransform.
			AddComponent<RectTransform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating here sends no OnDisable and only drops the coroutines of objects left
		/// inactive; Unity calls OnDisable on the enabled behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			var wasEnabled = value ? Engine.Hierarchy(this).SelectMany(g => g.components).Where(c => c.awoken).ToList() : null;
			active = value;
			Engine.ActiveChanged(this, wasEnabled);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!prefab) Engine.awaiting.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		// Calls the method on every MonoBehaviour of this object, as Unity's SendMessage does.
		public void SendMessage(string methodName)
		{
			var receivers = components.OfType<MonoBehaviour>().Where(m => Engine.Method(m.GetType(), methodName, 0) != null).ToList();
			if (receivers.Count == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
			foreach (var m in receivers) Engine.Send(m, methodName);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Setting enabled to false sends nothing here, while Unity calls OnDisable.
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (value && awoken && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { Engine.routines.Remove(routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		/// <summary>Euler angles in degrees.</summary>
		public Vector3 rotation;

		public Vector3 position
		{
			// World position is the sum of local positions up the parents, ignoring a parent's
			// rotation and scale, unlike Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			var world = position;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) position = world;
		}

		/// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
		public Transform FindChild(string path)
		{
			var found = this;
			foreach (var part in path.Split('/')) {
				found = found.children.FirstOrDefault(c => c.name == part);
				if (found == null) return null;
			}
			return found;
		}

		/// <summary>
		/// Rotate adds the Euler angles and never wraps them, so two half turns read 360 here;
		/// Unity keeps rotation as a quaternion.
		/// </summary>
		public void Rotate(Vector3 eulers) { rotation += eulers; }
	}

	public class RectTransform : Transform
	{
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal object wait;
		internal double resumeAt;
		internal int lastFrame;
	}

	/// <summary>
	/// The driver: Unity's player loop on a simulated clock with a fixed step, scene loading by
	/// registered builders, and the player's input, for the example and the tests.
	/// </summary>
	public static class Engine
	{
		public const float DeltaTime = 1f / 60;
		public static double time;
		public static int frame;
		public static string scene;
		/// <summary>Every line printed for the player to see or hear, in order.</summary>
		public static readonly List<string> log = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The scene's objects, active or not, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		internal static readonly List<Component> awaiting = new List<Component>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static string nextScene;

		/// <summary>Clears all engine state; PlayerPrefs are read from and saved to prefsPath, or kept in memory.</summary>
		public static void Reset(string prefsPath = null)
		{
			foreach (var g in objects.ToList()) DestroyNow(g);
			objects.Clear();
			awaiting.Clear();
			routines.Clear();
			doomed.Clear();
			builders.Clear();
			log.Clear();
			nextScene = scene = null;
			time = frame = 0;
			Input.down = false;
			Input.multiTouchEnabled = true;
			Random.generator = new System.Random(1);
			Screen.orientation = ScreenOrientation.Portrait;
			PlayerPrefs.Load(prefsPath);
			DG.Tweening.DOTween.tweens.Clear();
			DialogManager.instance = null;
			UnityEngine.Advertisements.Advertisement.Reset();
			UM_GameServiceManager.OnPlayerConnected = null;
			UM_GameServiceManager.OnPlayerDisconnected = null;
		}

		/// <summary>Registers the builder that makes a scene's objects when it loads.</summary>
		public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

		/// <summary>Marks an object and its children as a prefab: held outside the scene, copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (var g in Hierarchy(root)) {
				g.prefab = true;
				objects.Remove(g);
				awaiting.RemoveAll(c => c.gameObject == g);
			}
			return root;
		}

		public static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>One frame: scene load, Awake and Start, Update, coroutines, tweens, end of frame.</summary>
		public static void Step()
		{
			frame++;
			time += DeltaTime;
			if (nextScene != null) LoadNow();
			Flush();
			foreach (var c in Live().ToList())
				if (!c.started && c.awoken && c is MonoBehaviour m && m.enabled && !m.destroyed) {
					m.started = true;
					Send(m, "OnApplicationPause", false);
					if (Send(m, "Start") is IEnumerator start) StartCoroutine(m, start);
				}
			foreach (var c in Live().ToList())
				if (c.started && c is MonoBehaviour m && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Send(m, "Update");
			RunCoroutines(false);
			DG.Tweening.DOTween.Step(DeltaTime);
			RunCoroutines(true);
			foreach (var o in doomed.ToList()) DestroyNow(o);
			doomed.Clear();
			Input.down = false;
		}

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Lets game time pass, frame by frame.</summary>
		public static void Wait(float seconds)
		{
			var end = time + seconds - DeltaTime / 2;
			while (time < end) Step();
		}

		/// <summary>A tap: the mouse button is down for one frame.</summary>
		public static void Tap()
		{
			Input.down = true;
			Step();
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (var c in Live().Where(c => c.awoken).ToList()) Send(c, "OnApplicationPause", paused);
		}

		public static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			return new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Hierarchy(c.gameObject)));
		}

		/// <summary>The components of the scene's active objects, in the order they were made.</summary>
		public static IEnumerable<Component> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components);
		}

		internal static GameObject Root(Object target)
		{
			var t = target is Component c ? c.transform : ((GameObject)target).transform;
			while (t.parent != null) t = t.parent;
			return t.gameObject;
		}

		static void LoadNow()
		{
			scene = nextScene;
			nextScene = null;
			foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
			Print("[scene] " + scene);
			if (builders.TryGetValue(scene, out var build)) build();
			Flush();
		}

		// Awake and OnEnable for components whose objects are active and that have not had them.
		static void Flush()
		{
			while (awaiting.Any(c => c.gameObject.activeInHierarchy)) {
				var c = awaiting.First(a => a.gameObject.activeInHierarchy);
				awaiting.Remove(c);
				c.awoken = true;
				Send(c, "Awake");
				if (!(c is Behaviour b) || b.enabled) Send(c, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject g, List<Component> wasAwake)
		{
			if (wasAwake == null) {
				routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
				return;
			}
			Flush();
			foreach (var c in wasAwake)
				if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}

		internal static MethodInfo Method(Type type, string name, int arity)
		{
			var key = (type, name, arity);
			if (!methods.TryGetValue(key, out var found)) {
				for (var t = type; found == null && t != null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Calls a message by name, public or private; an exception is logged, as Unity does.</summary>
		public static object Send(Component target, string message, params object[] args)
		{
			var method = Method(target.GetType(), message, args.Length);
			if (method == null) return null;
			try {
				return method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Coroutine { owner = owner, body = body };
			Advance(routine);
			return routine;
		}

		static void Advance(Coroutine routine)
		{
			routine.lastFrame = frame;
			routines.Remove(routine);
			bool more;
			try {
				more = routine.body.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				more = false;
			}
			if (!more) return;
			routine.wait = routine.body.Current;
			if (routine.wait is WaitForSeconds w) routine.resumeAt = time + w.seconds;
			routines.Add(routine);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var r in routines.ToList()) {
				if (!routines.Contains(r)) continue;
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
					continue;
				}
				if (endOfFrame != r.wait is WaitForEndOfFrame || !endOfFrame && r.lastFrame == frame) continue;
				var ready = r.wait switch {
					WaitForSeconds _ => time >= r.resumeAt - 1e-6,
					WaitUntil u => u.predicate(),
					WWW www => www.Finish(),
					_ => true,
				};
				if (ready) Advance(r);
			}
		}

		internal static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = original is Component c ? c.gameObject : (GameObject)(Object)original;
			var copy = Clone(root, null, map);
			copy.name = root.name + "(Clone)";
			copy.transform.position = root.transform.position;
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			Flush();
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			foreach (var component in source.components.Skip(1)) {
				var made = (Component)Activator.CreateInstance(component.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				awaiting.Add(made);
				map[component] = made;
			}
			foreach (var child in source.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		// Copies every field a component's own classes declare; references into the original point at the copy.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Every declared field is copied, private ones included; Unity's Instantiate copies
			// only serialized fields.
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var value = f.GetValue(from);
					if (value != null && map.TryGetValue(value, out var mapped)) value = mapped;
					f.SetValue(to, value);
				}
		}

		internal static Object FindObjectOfType(Type type)
		{
			return Live().FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		internal static void Destroy(Object target)
		{
			if (target is object) doomed.Add(target);
		}

		static void DestroyNow(Object target)
		{
			if (target is GameObject g) {
				foreach (var part in Hierarchy(g).ToList()) {
					part.destroyed = true;
					objects.Remove(part);
					foreach (var c in part.components) c.destroyed = true;
				}
				g.transform.SetParent(null, false);
			} else if (target is Component c) {
				c.gameObject.components.Remove(c);
			}
			target.destroyed = true;
			awaiting.RemoveAll(c => c.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
		}
	}
}
