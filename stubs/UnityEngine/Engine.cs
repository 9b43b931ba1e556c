// Stand-in only, not Unity's API: the host surface that runs the stand-in engine. The start program
// and the tests use it to register scenes, step frames and count logged exceptions. It also holds the
// engine's own work: messages found by name (private ones too, the most-derived first), activity,
// deferred waking while a scene is built, Invoke, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Seconds of one frame at time scale 1.
		/// </summary>
		public static float frameStep = 0.02f;

		/// <summary>
		/// Exceptions logged from messages, Invokes and coroutines since the last Reset.
		/// </summary>
		public static int exceptions;

		class Scene { public string name; public Action build; }
		class Invocation { public MonoBehaviour target; public string method; public double due; public long order; }

		static readonly List<Scene> scenes = new List<Scene>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> building;
		static int pendingScene = -1;
		static long invokeOrder;
		static double fixedAccumulator;

		internal static int activeScene = -1;

		public static void RegisterScene(string name, Action build) { scenes.Add(new Scene { name = name, build = build }); }

		/// <summary>
		/// Destroys every object and clears time, input, scenes and counters, so a new run starts clean.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Destroy(go);
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear();
			pendingScene = -1; activeScene = -1; exceptions = 0; fixedAccumulator = 0;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Resources.Reset();
			UnityEngine.Advertisements.Advertisement.Reset();
			EasyMobile.InAppPurchasing.Reset();
			EasyMobile.GameServices.Reset();
		}

		public static void SetKey(KeyCode key, bool pressed) { Input.SetKey(key, pressed); }
		public static void SetAxis(string axisName, float value) { Input.SetAxis(axisName, value); }

		/// <summary>
		/// Live components of a type on live objects, in creation order.
		/// </summary>
		public static IEnumerable<T> Components<T>()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (c is T && !c.destroyed) yield return (T)(object)c;
		}

		/// <summary>
		/// Builds a registered scene at once, as the player does with the first scene.
		/// </summary>
		public static void LoadSceneNow(int index)
		{
			pendingScene = index;
			LoadPendingScene();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / frameStep);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			Time.Advance(frameStep);
			Input.BeginFrame();

			foreach (Behaviour b in behaviours.ToArray())
			{
				if (b.running && !b.started && !b.destroyed)
				{
					b.started = true;
					Send(b, "Start");
				}
			}

			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				foreach (Behaviour b in behaviours.ToArray())
					if (b.running && b.started && !b.destroyed) Send(b, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}

			foreach (Behaviour b in behaviours.ToArray())
				if (b.running && b.started && !b.destroyed) Send(b, "Update");

			RunInvokes();
			RunCoroutines();

			Input.EndFrame();
			LoadPendingScene();
		}

		// ---- scenes ----

		internal static void RequestScene(int index) { pendingScene = index; }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : string.Empty; }

		static void LoadPendingScene()
		{
			if (pendingScene < 0) return;
			int index = pendingScene;
			pendingScene = -1;
			if (index >= scenes.Count) throw new ArgumentException("Scene " + index + " is not registered");

			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept && !go.destroyed) Destroy(go);

			activeScene = index;
			building = new List<Component>();
			try { scenes[index].build(); }
			finally
			{
				List<Component> built = building;
				building = null;
				foreach (Component c in built)
					if (!c.destroyed) Wake(c);
			}
		}

		// ---- objects and activity ----

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>
		/// Matches the name exactly; Unity's GameObject.Find also takes a path with '/' and walks
		/// the hierarchy by it, which this never does.
		/// </summary>
		internal static GameObject Find(string name)
		{
			foreach (GameObject go in objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal static void Added(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null) behaviours.Add(b);
			// While a scene or a clone is being built, Awake and OnEnable wait until it ends,
			// whereas Unity's AddComponent on an active object calls them before it returns.
			if (building != null) building.Add(c);
			else Wake(c);
		}

		/// <summary>
		/// Awake once the object is active, then OnEnable while it is active and enabled; OnDisable
		/// when either stops.
		/// </summary>
		static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.destroyed) return;
			bool run = b.awoken && b.enabledR && b.gameObject.activeInHierarchy;
			if (run && !b.running)
			{
				b.running = true;
				Send(b, "OnEnable");
			}
			else if (!run && b.running)
			{
				b.running = false;
				Send(b, "OnDisable");
			}
			if (!b.gameObject.activeInHierarchy) StopCoroutines(b as MonoBehaviour);
		}

		internal static void Refresh(GameObject go)
		{
			if (building != null || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		/// <summary>
		/// Takes effect during the call and sends OnDisable but never OnDestroy. Unity's
		/// Object.Destroy waits until after the current Update loop and calls OnDestroy on
		/// components whose object had been active.
		/// </summary>
		internal static void Destroy(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in go.components.ToArray()) Destroy(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Behaviour b = o as Behaviour;
			if (b != null)
			{
				if (b.running)
				{
					b.running = false;
					Send(b, "OnDisable");
				}
				StopCoroutines(b as MonoBehaviour);
				behaviours.Remove(b);
			}
			o.destroyed = true;
			Component comp = o as Component;
			if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		/// <summary>
		/// Copies an object with its children and components; fields that point inside the copied
		/// hierarchy are pointed at the copies. The copy wakes at once.
		/// </summary>
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			List<Component> saved = building;
			building = made;
			GameObject copy = CloneTree(original, parent, map);
			building = saved;
			foreach (Component c in made)
			{
				foreach (FieldInfo f in AllFields(c.GetType()))
				{
					Object value = f.GetValue(c) as Object;
					Object mapped;
					if (value != null && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
				}
			}
			if (building != null) building.AddRange(made);
			else foreach (Component c in made) Wake(c);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelfR = original.activeSelfR;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				foreach (FieldInfo f in AllFields(c.GetType())) f.SetValue(cc, f.GetValue(c));
				cc.gameObject = copy;
				cc.destroyed = false;
				Behaviour b = cc as Behaviour;
				if (b != null)
				{
					b.awoken = b.running = b.started = false;
					behaviours.Add(b);
				}
				copy.components.Add(cc);
				map[c] = cc;
				building.Add(cc);
			}
			foreach (Transform child in original.transform.children.ToArray())
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static IEnumerable<FieldInfo> AllFields(Type t)
		{
			for (; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.Name != "<gameObject>k__BackingField") yield return f;
		}

		// ---- messages ----

		/// <summary>
		/// Calls the named method, private ones too, the most-derived first; an exception is logged
		/// and counted, and the frame goes on.
		/// </summary>
		internal static void Send(object target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			if (m == null) return;
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				if (t.Assembly == typeof(Engine).Assembly && t.Namespace == "UnityEngine") break;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			}
			methods[key] = found;
			return found;
		}

		internal static void SendToObject(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && !b.destroyed) Send(b, name, args);
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.timeAsDouble + time, order = invokeOrder++ });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(i => i.due <= Time.timeAsDouble + 1e-6).OrderBy(i => i.due).ThenBy(i => i.order).ToList())
			{
				invokes.Remove(i);
				if (!i.target.destroyed) Send(i.target, i.method);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			if (owner == null) return;
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner) c.done = true;
		}

		/// <summary>
		/// null and WaitForEndOfFrame resume next frame, WaitForSeconds after that much scaled time,
		/// a WWW when its download ends.
		/// </summary>
		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogException(e);
				return;
			}
			object y = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			c.resumeTime = 0;
			c.waitingOn = null;
			// Only WaitForSeconds and WWW are waited on; anything else, including a nested
			// IEnumerator, a Coroutine or WaitForFixedUpdate, resumes next frame. Unity waits for
			// the nested routine to end or for the next fixed step, and resumes WaitForEndOfFrame
			// at the end of the same frame.
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) c.resumeTime = Time.timeAsDouble + w.seconds;
			else if (y is WWW) c.waitingOn = y;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
				if (Time.frameCount < c.resumeFrame || Time.timeAsDouble + 1e-6 < c.resumeTime) continue;
				WWW www = c.waitingOn as WWW;
				if (www != null && !www.isDone) continue;
				Step(c);
			}
		}
	}
}
