// Stand-in for the Unity engine: the player loop. It keeps the scene's objects, sends the
// lifecycle messages by name, runs coroutines, Invoke and the fixed physics steps, and switches
// scenes through the builders that the player registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float time; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static float fixedTime;
		internal static string pendingScene;
		internal static AsyncOperation pendingLoad;

		/// <summary>Scene builders by name, registered by the player.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>What the stand-ins print so that a run can be read.</summary>
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested;
		public static string SceneName;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Starts a new run: no objects, time at 0, settings read from the environment.</summary>
		public static void Reset()
		{
			foreach (var go in objects) go.destroyed = true;
			objects.Clear(); invokes.Clear(); coroutines.Clear();
			Time.Reset();
			fixedTime = 0;
			pendingScene = null; pendingLoad = null; QuitRequested = false;
			Input.Clear();
			Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			Random.InitState(Setting("RANDOM_SEED", 1));
			PlayerPrefs.Load(Environment.GetEnvironmentVariable("PREFS_FILE") ?? "playerprefs.txt");
		}

		internal static int Setting(string name, int fallback)
		{
			int v;
			return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : fallback;
		}

		/// <summary>Marks an object as a prefab: it stays out of the scene and only its copies run.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (var g in go.transform.Subtree()) { g.asset = true; objects.Remove(g); }
			return go;
		}

		/// <summary>Destroys the scene (but kept objects), builds the named one, wakes its objects.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null && !go.transform.root.gameObject.kept) DestroyObject(go);
			SceneName = name;
			Time.timeSinceLevelLoad = 0;
			var before = new HashSet<GameObject>(objects);
			building = true;
			try { build(); } finally { building = false; }
			foreach (var go in objects.ToArray())
				if (!before.Contains(go) && go.transform.parent == null) Activated(go);
		}

		/// <summary>One frame of 1/60 s game time, scaled by Time.timeScale.</summary>
		public static void Frame()
		{
			// Every frame advances exactly 1/60 s of unscaled time, whereas Unity's deltaTime is
			// the measured length of the previous frame.
			float dt = Time.timeScale / 60f;
			Time.deltaTime = dt;
			Time.unscaledDeltaTime = 1 / 60f;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;
			Time.unscaledTime += 1 / 60f;

			foreach (var c in Live())
				if (!c.started && c.awoken && c.enabled && c.go.activeInHierarchy) { c.started = true; Call(c, "Start", null); }

			fixedTime += dt;
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;

			Broadcast("Update");
			foreach (var p in invokes.ToArray())
				if (p.time <= Time.time && invokes.Remove(p) && p.owner != null)
					Call(p.owner, FindMethod(p.owner.GetType(), p.method), null);
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.Ready()) co.Step();
			coroutines.RemoveAll(co => co.done);
			Broadcast("LateUpdate");
			GUI.labels.Clear();
			// OnGUI is sent once per frame here; Unity can call it several times a frame, once for
			// each GUI event such as layout and repaint.
			Broadcast("OnGUI");
			Input.Clear();

			if (pendingScene != null)
			{
				var name = pendingScene; var op = pendingLoad;
				pendingScene = null; pendingLoad = null;
				LoadScene(name);
				if (op != null) op.isDone = true;
			}
		}

		static IEnumerable<Component> Live()
		{
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray()) if (!c.destroyed) yield return c;
		}

		static void Broadcast(string message)
		{
			foreach (var c in Live())
				if (c.started && c.enabled && c.go.activeInHierarchy) Call(c, message, null);
		}

		/// <summary>Sends OnApplicationPause to every active object, as the device does.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (var c in Live()) Call(c, "OnApplicationPause", new object[] { paused });
		}

		internal static void Added(Component c)
		{
			if (!building && c.go.activeInHierarchy && !c.go.asset) Wake(c);
		}

		internal static void Activated(GameObject root)
		{
			if (building || root.asset) return;
			foreach (var go in root.transform.Subtree())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray()) if (!c.awoken) Wake(c); else Call(c, "OnEnable", null);
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			Call(c, "Awake", null);
			if (!c.destroyed && c.go.activeInHierarchy) Call(c, "OnEnable", null);
		}

		/// <summary>
		/// Deactivation only ends coroutines here; Unity also sends OnDisable to the components of
		/// the deactivated objects, which this stub never does.
		/// </summary>
		internal static void Deactivated(GameObject root)
		{
			foreach (var co in coroutines)
				if (!co.owner.go.activeInHierarchy) co.done = true;
		}

		/// <summary>
		/// Destruction happens at once here, while Unity puts off Destroy until the end of the
		/// current frame; Unity also sends OnDisable before OnDestroy, which this stub skips.
		/// </summary>
		internal static void DestroyObject(GameObject go)
		{
			foreach (var g in go.transform.Subtree())
			{
				foreach (var c in g.components.ToArray())
				{
					if (c.awoken && !c.destroyed) Call(c, "OnDestroy", null);
					c.destroyed = true;
				}
				g.destroyed = true;
				objects.Remove(g);
			}
			go.transform.parent = null;
			foreach (var co in coroutines) if (co.owner.destroyed) co.done = true;
		}

		/// <summary>A copy with its children and components; fields that point inside the original point inside the copy.</summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<object, object>();
			var copy = CloneTree(original, null, map);
			foreach (var g in copy.transform.Subtree())
				foreach (var c in g.components)
					for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							var v = f.GetValue(c);
							object m;
							if (v != null && map.TryGetValue(v, out m)) f.SetValue(c, m);
						}
			copy.name = original.name + "(Clone)";
			Activated(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.eulerAngles = src.transform.eulerAngles;
			go.transform.parent = parent;
			foreach (var c in src.components)
				if (!(c is Transform)) { var cc = c.CloneFor(go); go.components.Add(cc); map[c] = cc; }
			foreach (var child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>The named method on the class or its bases, private ones too.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			return methods[key] = m;
		}

		static void Call(Component c, string message, object[] args)
		{
			var m = FindMethod(c.GetType(), message);
			if (m == null) return;
			var r = Call(c, m, args);
			if (r is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, null);
		}

		/// <summary>Calls a message; optional parameters take their defaults, and an exception is logged.</summary>
		internal static object Call(Component c, MethodInfo m, object[] args)
		{
			var ps = m.GetParameters();
			if (ps.Length == 1 && (args == null || args.Length == 0))
				args = new[] { ps[0].HasDefaultValue ? ps[0].DefaultValue : null };
			if (ps.Length == 0) args = null;
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static void Send(GameObject target, string message, object[] args, bool children, bool require)
		{
			bool received = false;
			foreach (var go in children ? target.transform.Subtree() : new[] { target })
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
					{
						var m = FindMethod(c.GetType(), message);
						if (m != null) { received = true; Call(c, m, args); }
					}
			if (!received && require && target.activeInHierarchy)
				Debug.LogError("SendMessage " + message + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			co.Step();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var co in coroutines)
				if (co.owner == (object)owner && (name == null || co.name == name)) co.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		object wait;
		float until;

		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is WWW) { ((WWW)wait).Wait(); return true; }
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return true;
		}

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e) { Debug.LogException(e); done = true; return; }
			wait = routine.Current;
			if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
		}
	}
}
