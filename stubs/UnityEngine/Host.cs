// Unity engine stand-in: the host's part. The frame loop (one Frame() call plays one frame as Unity
// would), message dispatch, coroutines, Invoke, Instantiate, Destroy, level loading, and the setters
// with which a test or the example plays the device (input, GUI clicks, contacts are sent as messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static List<GameObject> objects = new List<GameObject>();
		static HashSet<Component> awoken = new HashSet<Component>();
		static HashSet<Component> started = new HashSet<Component>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static object pendingLevel;
		static float fixedTime;
		static Dictionary<string, Type> typesByName;

		/// <summary>The frame step in seconds (before Time.timeScale).</summary>
		public static float FrameStep = 1f / 60f;
		public static bool QuitRequested;
		public static string OpenedURL;
		/// <summary>Every line that Debug.Log and print wrote, newest last.</summary>
		public static List<string> Log = new List<string>();

		class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		/// <summary>Clears the whole scene, time, input, prefs and registered scenes: a fresh start.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear();
			pendingLevel = null; fixedTime = 0; QuitRequested = false; OpenedURL = null; Log.Clear();
			Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.DeleteAll(); Physics.Reset(); AudioSource.Reset();
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		}

		/// <summary>Registers the scene builder for a build index and name; LoadLevel runs it.</summary>
		public static void AddScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }
		/// <summary>Loads a level at once, as the player starting the game would.</summary>
		public static void LoadLevel(object level) { pendingLevel = level; DoLevelLoad(); }

		/// <summary>Plays one frame.</summary>
		public static void Frame() { Frame(FrameStep); }
		public static void Frame(float step) {
			Time.Advance(step);
			GUI.NextFrame();
			foreach (Behaviour b in Live<Behaviour>()) if (!started.Contains(b) && awoken.Contains(b)) { started.Add(b); Call(b, "Start", null, true); }
			fixedTime += Time.deltaTime;
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime) {
				fixedTime -= Time.fixedDeltaTime;
				Time.InFixedStep(true);
				foreach (Behaviour b in Live<Behaviour>()) if (started.Contains(b)) Call(b, "FixedUpdate", null, false);
				foreach (Rigidbody r in Live<Rigidbody>()) r.Step(Time.fixedDeltaTime);
				Resume(c => c.waiting is WaitForFixedUpdate);
				Time.InFixedStep(false);
			}
			foreach (Behaviour b in Live<Behaviour>()) if (started.Contains(b)) Call(b, "Update", null, false);
			Resume(c => c.frame < Time.frameCount && (c.waiting == null || (c.waiting is WaitForSeconds && Time.time >= c.resumeAt) || (c.waiting is Coroutine inner && inner.done)));
			foreach (Invocation inv in invokes.ToArray()) {
				if (Time.time < inv.at || !Alive(inv.owner) || !invokes.Contains(inv)) continue;
				if (inv.repeat >= 0) inv.at += Math.Max(inv.repeat, 0.0001f); else invokes.Remove(inv);
				Call(inv.owner, inv.method, null, true);
			}
			foreach (Component c in Live<Component>()) if (c is ITicking t && (!(c is Behaviour b) || b.enabled)) t.Tick(Time.deltaTime);
			foreach (Behaviour b in Live<Behaviour>()) if (started.Contains(b)) Call(b, "LateUpdate", null, false);
			GUI.BeginFrame();
			foreach (Behaviour b in Live<Behaviour>()) if (started.Contains(b)) { Call(b, "OnGUI", null, false); GUI.EndScript(); }
			Resume(c => c.waiting is WaitForEndOfFrame);
			foreach (var d in destroys.ToArray()) if (Time.time >= d.Value) { destroys.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null) DoLevelLoad();
		}
		/// <summary>Plays frames until the given seconds of game time have passed (or a frame count when paused).</summary>
		public static void Run(float seconds) {
			int frames = (int)Math.Ceiling(seconds / FrameStep - 0.001f);
			for (int i = 0; i < frames; i++) Frame();
		}
		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>Takes an object out of the scene to serve as a prefab: Instantiate copies it, nothing else sees or updates it.</summary>
		public static T Prefab<T>(T obj) where T : Object {
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			foreach (Component t in go.GetComponentsInChildren(typeof(Transform), true)) objects.Remove(t.gameObject);
			return obj;
		}

		// ---- device setters ----
		public static void Press(string button) { Input.SetButton(button, true); }
		public static void Release(string button) { Input.SetButton(button, false); }
		public static void PressKey(KeyCode key) { Input.SetKey(key, true); }
		public static void ReleaseKey(KeyCode key) { Input.SetKey(key, false); }
		public static void SetAxis(string axis, float value) { Input.SetAxis(axis, value); }
		/// <summary>Clicks the GUI button with this label in the next frame.</summary>
		public static void Click(string label) { GUI.Click(label); }
		/// <summary>Moves the GUI slider(s) drawn in the next frame to this value.</summary>
		public static void Slide(float value) { GUI.Slide(value); }

		// ---- objects ----
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray(); }
		static IEnumerable<T> Live<T>() where T : Component {
			var list = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is T t && !c.destroyed && (!(c is Behaviour b) || b.enabledValue)) list.Add(t);
			return list;
		}
		static bool Alive(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		internal static Type FindType(string name) {
			if (typesByName == null) {
				typesByName = new Dictionary<string, Type>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					try { foreach (Type t in a.GetTypes()) if (typeof(Component).IsAssignableFrom(t)) typesByName[t.Name] = t; } catch (ReflectionTypeLoadException) { }
			}
			if (!typesByName.TryGetValue(name, out Type type)) { typesByName = null; throw new ArgumentException("No component class named " + name); }
			return type;
		}
		internal static bool IsNamed(Type t, string name) {
			for (; t != null && t != typeof(Component); t = t.BaseType) if (t.Name == name) return true;
			return false;
		}

		/// <summary>Awake then OnEnable, once the component is in an active hierarchy.</summary>
		internal static void Awaken(Component c) {
			if (awoken.Contains(c) || c.destroyed) return;
			awoken.Add(c);
			Call(c, "Awake", null, true);
			if (c is Behaviour b && b.enabledValue && !c.destroyed) Call(b, "OnEnable", null, true);
		}
		internal static void ActiveChanged(GameObject go, bool nowActive) {
			foreach (Component c in go.GetComponentsInChildren(typeof(Component), true)) {
				if (!(c.gameObject == go || c.gameObject.activeSelf)) continue;
				if (nowActive) { if (!awoken.Contains(c)) Awaken(c); else if (c is Behaviour b && b.enabledValue) Call(b, "OnEnable", null, true); }
				else if (c is Behaviour b2 && b2.enabledValue && awoken.Contains(c)) Call(b2, "OnDisable", null, true);
			}
			if (!nowActive) coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
		}
		internal static void EnabledChanged(Behaviour b, bool enabled) {
			if (!awoken.Contains(b)) { Awaken(b); return; }
			Call(b, enabled ? "OnEnable" : "OnDisable", null, true);
		}

		// ---- messages ----
		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, object arg) {
			string key = type.FullName + ":" + name + ":" + (arg == null);
			if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				var ms = t.GetMethods(Members | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? ms.FirstOrDefault();
			}
			return methodCache[key] = found;
		}
		internal static object Convert(object value, Type to) {
			if (value == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
			if (to.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (to.IsPrimitive || to.IsEnum)) return to.IsEnum ? Enum.ToObject(to, value) : System.Convert.ChangeType(value, to);
			return value;
		}
		/// <summary>Calls a method by name on one behaviour; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(Component c, string name, object arg, bool anyState) {
			MethodInfo m = FindMethod(c.GetType(), name, arg);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
			object result;
			// An exception thrown inside a message method is rethrown from here, so it leaves
			// Frame and the rest of that frame's calls do not run. Unity instead logs such an
			// exception and goes on calling the other scripts.
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
			return true;
		}
		internal static bool Send(GameObject go, string name, object arg) {
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray()) if (!c.destroyed && Call(c, name, arg, true)) received = true;
			return received;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		static void Step(Coroutine co) {
			while (co.stack.Count > 0) {
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waiting = y;
				co.frame = Time.frameCount;
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
			co.done = true;
		}
		static void Resume(Func<Coroutine, bool> ready) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (!ready(co)) continue;
				Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) {
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner) { invokes.RemoveAll(i => i.owner == owner); }

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is Component c) {
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is Behaviour b && b.enabledValue && awoken.Contains(c) && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null, true);
				if (awoken.Contains(c)) Call(c, "OnDestroy", null, true);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Forget(c);
			} else if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (Component comp in go.components.ToArray()) {
					if (wasActive && comp is Behaviour b && b.enabledValue && awoken.Contains(comp)) Call(b, "OnDisable", null, true);
					if (awoken.Contains(comp)) Call(comp, "OnDestroy", null, true);
				}
				go.destroyed = true;
				foreach (Component comp in go.components) { comp.destroyed = true; Forget(comp); }
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				objects.Remove(go);
			} else obj.destroyed = true;
		}
		static void Forget(Component c) {
			awoken.Remove(c); started.Remove(c);
			coroutines.RemoveAll(co => co.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		// ---- levels ----
		internal static void RequestLevel(object level) { pendingLevel = level; }
		static void DoLevelLoad() {
			object level = pendingLevel;
			pendingLevel = null;
			int index = level is int i ? i : scenes.Where(s => s.Value.Key == (string)level).Select(s => s.Key).DefaultIfEmpty(-1).First();
			string name = level as string ?? (scenes.TryGetValue(index, out var sc) ? sc.Key : "");
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
			destroys.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			if (scenes.TryGetValue(index, out var scene)) scene.Value();
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			Transform root = clone.transform;
			if (position.HasValue) { root.localPosition = position.Value; root.localRotation = rotation.Value; }
			else { root.localPosition = source.transform.position; root.localRotation = source.transform.rotation; }
			root.localScale = source.transform.localScale;
			foreach (var pair in map) if (pair.Value is Component c && c.gameObject.activeInHierarchy) Awaken(c);
			return map[original];
		}
		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name, false);
			copy.tag = source.tag; copy.layer = source.layer; copy.isStatic = source.isStatic; copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			foreach (Component c in source.components) {
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Host).Assembly;
				foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (to is Behaviour b) b.enabledValue = ((Behaviour)from).enabledValue;
			if (to is ICloned cl) cl.Cloned();
		}
		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : value;
			if (value is Array a && !(a.GetType().GetElementType().IsPrimitive)) {
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is Array prim) return prim.Clone();
			if (value is IList list && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// A field that holds an instance of a plain serializable class ends up shared by
			// reference between the original and the clone. Unity serializes such a class by
			// value, so each clone gets its own copy. A Dictionary field is shared the same way
			// here, while Unity does not copy it at all.
			return value;
		}
	}

	/// <summary>A built-in component whose state moves with time (animation, particles, audio).</summary>
	internal interface ITicking { void Tick(float deltaTime); }
	/// <summary>A built-in component that drops per-instance state when Instantiate copies it.</summary>
	internal interface ICloned { void Cloned(); }
}
