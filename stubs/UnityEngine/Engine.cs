// Stand-in for the Unity engine's player loop: scenes the host registers, frames in simulated time, messages,
// coroutines, Destroy at frame end, cloning; the host's hooks for input and what the game reports.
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
		/// Every frame here advances simulated time by exactly this amount, unlike Unity, where
		/// frame length varies and Time.time follows the real clock.
		/// </summary>
		public const float FrameTime = 0.02f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Object> all = new List<Object>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static string pendingLevel;

		/// <summary>Where the game's messages, scene loads, opened URLs and quits are reported.</summary>
		public static Action<string> Output = s => Console.WriteLine(s);
		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		internal static void RequestLoad(string name) { pendingLevel = name; }

		/// <summary>Forgets every object, coroutine and input, as a new start of the program.</summary>
		public static void Reset()
		{
			foreach (Object o in all.ToList()) o.destroyed = true;
			all.Clear(); behaviours.Clear(); coroutines.Clear(); pendingDestroy.Clear();
			pendingLevel = null; SceneName = null; QuitRequested = false;
			Time.time = 0; Time.frameCount = 0;
			Input.Reset(); GUI.Reset(); Physics.Reset();
		}

		/// <summary>Replaces the current scene with the named one at once, keeping DontDestroyOnLoad objects.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			foreach (GameObject g in Live<GameObject>().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
			SceneName = name;
			Output("Loaded scene: " + name);
			int before = all.Count;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject g in all.Skip(before).OfType<GameObject>().ToList()) Wake(g);
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Step()
		{
			Time.time += FrameTime; Time.frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Runnable()) if (!b.started && Runnable(b)) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero, one
			// or several times per frame to keep pace with its separate fixed timestep.
			foreach (MonoBehaviour b in Runnable()) if (Runnable(b)) Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in Runnable()) if (Runnable(b)) Call(b, "Update");
			RunCoroutines();
			foreach (MonoBehaviour b in Runnable()) if (Runnable(b)) Call(b, "LateUpdate");
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Runnable()) if (Runnable(b)) Call(b, "OnGUI");
			GUI.EndFrame();
			foreach (var d in pendingDestroy.Where(d => d.at <= Time.time).ToList()) { pendingDestroy.Remove(d); DestroyNow(d.obj); }
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadScene(l); }
		}

		/// <summary>Runs frames until the given simulated seconds have passed.</summary>
		public static void Wait(float seconds)
		{
			float end = Time.time + seconds - FrameTime / 2;
			do Step(); while (Time.time < end && !QuitRequested);
		}

		public static IEnumerable<T> Live<T>() where T : Object { return all.OfType<T>().Where(o => !o.destroyed).ToList(); }

		static List<MonoBehaviour> Runnable() { return behaviours.Where(b => !b.destroyed && b.awoken).ToList(); }
		static bool Runnable(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Register(Object o) { all.Add(o); }

		internal static void Added(Component c)
		{
			all.Add(c);
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (!building && b.gameObject.activeInHierarchy) Wake(b);
			}
		}

		static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
			foreach (Transform child in g.transform) Wake(child.gameObject);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (!b.destroyed && b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy) { b.enabledCalled = true; Call(b, "OnEnable"); }
		}

		static void Sleep(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) Sleep(b);
			foreach (Transform child in g.transform) if (child.gameObject.activeSelf) Sleep(child.gameObject);
		}

		static void Sleep(MonoBehaviour b)
		{
			coroutines.RemoveAll(c => c.owner == b);
			if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
		}

		internal static void ActiveChanged(GameObject g, bool wasActive)
		{
			if (building || wasActive == g.activeInHierarchy) return;
			if (g.activeInHierarchy) Wake(g); else Sleep(g);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building || !(b is MonoBehaviour m) || !m.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(m);
			else if (m.enabledCalled) { m.enabledCalled = false; Call(m, "OnDisable"); }
		}

		internal static void KeepOnLoad(Object o)
		{
			GameObject g = o is Component c ? c.gameObject : (GameObject)o;
			g.transform.root.gameObject.keepOnLoad = true;
		}

		internal static void Destroy(Object o, float t)
		{
			if (o is null) return;
			pendingDestroy.Add((o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToList()) DestroyNow(c);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				g.destroyed = true;
				all.Remove(g);
				return;
			}
			if (o is MonoBehaviour b)
			{
				if (b.gameObject.activeInHierarchy) Sleep(b);
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
			}
			o.destroyed = true;
			all.Remove(o);
		}

		/// <summary>Copies a GameObject with its children and components; references inside the copy point into the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (Object o in map.Values) if (o is Component c && !(c is Transform)) Remap(c, map);
			}
			finally { building = wasBuilding; }
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!building) Wake(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag; copy.layer = source.layer; copy.activeSelfField = source.activeSelfField;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.SetParent(parent, false);
			map[source] = copy; map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				// This copies every field that is not readonly, private unserialized ones
				// included, unlike Unity's Instantiate, which carries over only serialized fields.
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				// Readonly fields are not the scene's data: the copy keeps its own (an animator's parameters).
				foreach (FieldInfo f in Fields(c.GetType())) if (!f.IsInitOnly) f.SetValue(cc, f.GetValue(c));
				copy.Attach(cc);
				Added(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				object v = f.GetValue(c);
				if (v is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
				else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				{
					Array na = (Array)a.Clone();
					for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object te)) na.SetValue(te, i);
					f.SetValue(c, na);
				}
			}
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type s = t; s != null && m == null && s != typeof(MonoBehaviour); s = s.BaseType)
				m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(t, name)] = m;
		}

		static void Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return;
			object r;
			// An exception thrown by a message is rethrown, so it leaves Step and the rest of that
			// frame is skipped, unlike Unity, which logs the exception and goes on with the frame.
			try { r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (r is IEnumerator routine) StartCoroutine(b, routine);
		}

		internal static void Send(GameObject g, string method, object value)
		{
			// A GameObject with no component that has the method is silently ignored here, unlike
			// Unity's SendMessage, which by default logs an error when the message has no
			// receiver.
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (!b.destroyed) Call(b, method, value);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (routine == null || c.stack.Contains(routine))).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				object w = c.waitFor;
				if (w is float at && Time.time + FrameTime / 2 < at) continue;
				if (w is WWW www && !www.isDone) continue;
				if (w is Coroutine other && !other.done) continue;
				Advance(c);
			}
		}

		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext()) { c.stack.Pop(); continue; }
				if (c.done) return;
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y is WaitForSeconds s ? (object)(Time.time + s.seconds) : y;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

	}
}
