// Stand-in for the Unity engine's player loop, the part the engine itself plays: scenes registered
// by name and loaded by Application.LoadLevel(Async); Awake (all) -> OnEnable -> Start before the
// first Update; FixedUpdate at 0.02 s steps of game time; Update, Invokes, coroutines, LateUpdate;
// Destroy at the end of the frame. Messages are private methods found by name up the class chain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>Real seconds that one frame lasts.</summary>
		public static float frameTime = 0.02f;
		/// <summary>Told the name of each scene as it loads.</summary>
		public static event Action<string> sceneLoaded;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static int buildingAssets;
		internal static double now, fixedNow;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, List<Behaviour>> receivers = new Dictionary<string, List<Behaviour>>();
		static readonly string[] frameMessages = { "Start", "FixedUpdate", "Update", "LateUpdate" };
		static List<Component> pendingAwake = new List<Component>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Routine> routines = new List<Routine>();
		static int buildingScene;
		static bool inFrame;
		static string pendingLevel, asyncLevel;
		static AsyncOperation asyncOperation;

		class InvokeEntry { public MonoBehaviour target; public string method; public double due; public float rate; public bool cancelled; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public object wait; public int frame; public bool finished; }

		// ---- what the start and the tests call ----

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds a prefab: an asset outside the scene, loadable by path through Resources when a path is given.</summary>
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			buildingAssets++;
			GameObject go;
			try { go = build(); } finally { buildingAssets--; }
			if (path != null) assets[path] = go;
			return go;
		}

		public static void LoadLevel(string name) { DoLoad(name); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / frameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Any scene object by name, active or not (active ones first).</summary>
		public static GameObject FindAny(string name)
		{
			GameObject found = GameObject.Find(name);
			if (found != null) return found;
			foreach (GameObject go in objects) if (!go.destroyed && go.name == name) return go;
			return null;
		}

		/// <summary>The physics' part: a collision of the object with what lies under the contact point.</summary>
		public static void Collide(GameObject go, Vector3 point)
		{
			RaycastHit hit;
			bool under = Physics.Cast(point + Vector3.up, Vector3.down, out hit, float.PositiveInfinity, -1, go.transform.root);
			Collision collision = new Collision();
			collision.collider = under ? hit.collider : null;
			collision.relativeVelocity = go.rigidbody != null ? go.rigidbody.velocity : Vector3.zero;
			collision.contacts = new[] { new ContactPoint { point = point, normal = under ? hit.normal : Vector3.up, thisCollider = go.collider, otherCollider = collision.collider } };
			// Only the given object hears OnCollisionEnter. Unity also tells the object of the
			// other collider, and it follows with OnCollisionStay and OnCollisionExit while the
			// contact lasts and ends.
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) CallWith((MonoBehaviour)c, "OnCollisionEnter", collision);
		}

		/// <summary>Empties the world: every object, timer and input goes; scenes and prefabs stay registered.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); components.Clear(); bodies.Clear(); receivers.Clear(); pendingAwake.Clear();
			destroyQueue.Clear(); invokes.Clear(); routines.Clear();
			pendingLevel = asyncLevel = null; asyncOperation = null;
			now = fixedNow = 0; Time.timeScale = 1; Time.deltaTime = 0; Time.frameCount = 0;
			Input.Clear(); Debug.lines.Clear(); AudioListener.pause = false;
			Application.platform = RuntimePlatform.LinuxPlayer; Application.loadedLevelName = string.Empty; Application.quitRequested = false;
			Screen.width = 1920; Screen.height = 1080;
			sceneLoaded = null;
		}

		public static void Frame()
		{
			inFrame = true;
			Input.BeginFrame(frameTime);
			float dt = frameTime * Time.timeScale;
			now += dt; Time.deltaTime = dt; Time.frameCount++;
			foreach (Behaviour b in Receivers("Start").ToArray())
				if (!b.started && b.awoken && b.isEnabled && !b.destroyed && b.go.activeInHierarchy) RunStart(b);
			Receivers("Start").RemoveAll(b => b.started);
			// There is no cap on fixed steps per frame. With a large timeScale, every step owed
			// runs in one frame, where Unity limits the catch-up of a frame by
			// Time.maximumDeltaTime.
			while (Time.timeScale > 0 && fixedNow + Time.fixedDeltaTime <= now + 1e-7)
			{
				fixedNow += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Dispatch("FixedUpdate");
				foreach (Rigidbody rb in bodies.ToArray()) rb.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;
			Dispatch("Update");
			RunInvokes();
			RunRoutines();
			Dispatch("LateUpdate");
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			AdvanceAsync();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; DoLoad(level); }
			Input.EndFrame();
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			inFrame = false;
		}

		// ---- scenes ----

		internal static void RequestLoad(string name) { if (inFrame) pendingLevel = name; else DoLoad(name); }

		internal static AsyncOperation RequestLoadAsync(string name)
		{
			asyncLevel = name;
			asyncOperation = new AsyncOperation();
			return asyncOperation;
		}

		static void AdvanceAsync()
		{
			if (asyncOperation == null) return;
			// Progress climbs by 0.3 a frame, 0 to 0.3 to 0.6 to 0.9, whatever the size of the
			// scene, and the load happens on the fourth call. Unity's progress follows the actual
			// loading, and this AsyncOperation has no allowSceneActivation to hold it at 0.9.
			if (asyncOperation.progress < 0.9f) { asyncOperation.progress = Math.Min(0.9f, asyncOperation.progress + 0.3f); return; }
			AsyncOperation op = asyncOperation;
			asyncOperation = null;
			DoLoad(asyncLevel);
			op.progress = 1f;
			op.isDone = true;
		}

		static void DoLoad(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
			Application.loadedLevelName = name;
			// Every scene gets the same fog here, whereas Unity takes the fog settings saved with
			// each scene.
			RenderSettings.fogDensity = 0.01f;
			RenderSettings.fogColor = Color.white;
			if (sceneLoaded != null) sceneLoaded(name);
			buildingScene++;
			try { build(); } finally { buildingScene--; }
			List<Component> built = pendingAwake;
			pendingAwake = new List<Component>();
			Activate(built.FindAll(c => !c.destroyed && c.go.activeInHierarchy));
		}

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			foreach (Component c in go.components) RegisterComponent(c);
		}

		static void RegisterComponent(Component c)
		{
			components.Add(c);
			if (c is Rigidbody) bodies.Add((Rigidbody)c);
			if (c is Behaviour)
				foreach (string m in frameMessages)
					if (m == "Start" || FindMethod(c.GetType(), m, false) != null) Receivers(m).Add((Behaviour)c);
		}

		static List<Behaviour> Receivers(string message)
		{
			List<Behaviour> list;
			if (!receivers.TryGetValue(message, out list)) receivers[message] = list = new List<Behaviour>();
			list.RemoveAll(b => b.destroyed);
			return list;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (go.isAsset) return c;
			RegisterComponent(c);
			if (buildingScene > 0) pendingAwake.Add(c);
			else if (go.activeInHierarchy) Activate(new List<Component> { c });
			return c;
		}

		/// <summary>Awake for every component not yet awake, then OnEnable for the enabled behaviours.</summary>
		static void Activate(List<Component> list)
		{
			foreach (Component c in list)
				if (!c.awoken && !c.destroyed && c.go.activeInHierarchy) { c.awoken = true; Call(c, "Awake"); }
			foreach (Component c in list)
				if (c is Behaviour && ((Behaviour)c).isEnabled && c.awoken && !c.destroyed && c.go.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value) return;
			bool before = go.activeInHierarchy;
			go.active = value;
			if (before != go.activeInHierarchy) ActivationChanged(go, !before);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset || buildingScene > 0) return;
			List<Component> list = new List<Component>();
			foreach (Component c in InChildren(go, typeof(Component), !nowActive))
				if (c.go.activeInHierarchy == nowActive) list.Add(c);
			if (nowActive) { Activate(list); return; }
			foreach (Component c in list)
			{
				if (c is Behaviour && ((Behaviour)c).isEnabled && c.awoken) Call(c, "OnDisable");
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
			}
		}

		internal static IEnumerable<Component> InChildren(GameObject go, Type type, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) yield break;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			foreach (Transform child in go.transform.childList.ToArray())
				foreach (Component c in InChildren(child.go, type, includeInactive)) yield return c;
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.activeInHierarchy) yield return go;
				yield break;
			}
			foreach (Component c in components.ToArray())
				if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) yield return c;
		}

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> made = new List<GameObject>();
			List<Component[]> pairs = new List<Component[]>();
			GameObject root = CloneTree(source, null, map, made, pairs);
			foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], map);
			root.name = source.name + "(Clone)";
			root.transform.localPos = placed ? position : source.transform.position;
			root.transform.localRot = (placed ? rotation : source.transform.rotation).Normalized();
			List<Component> fresh = new List<Component>();
			foreach (GameObject go in made) { Register(go); fresh.AddRange(go.components); }
			if (buildingScene > 0) pendingAwake.AddRange(fresh);
			else Activate(fresh);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made, List<Component[]> pairs)
		{
			GameObject go = new GameObject(source.name, false);
			go.isAsset = false;
			go.active = source.active; go.tagName = source.tagName; go.layer = source.layer; go.isStatic = source.isStatic;
			map[source] = go;
			map[source.transform] = go.transform;
			made.Add(go);
			go.transform.localPos = source.transform.localPos;
			go.transform.localRot = source.transform.localRot;
			go.transform.localScl = source.transform.localScl;
			if (parent != null) { go.transform.parentTransform = parent; parent.childList.Add(go.transform); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new[] { c, copy });
			}
			foreach (Transform child in source.transform.childList) CloneTree(child.go, go.transform, map, made, pairs);
			return go;
		}

		/// <summary>
		/// Copies what Unity serializes: every field of the engine's own components, and the public or
		/// [SerializeField] fields of scripts; references inside the copied hierarchy point at the copies.
		/// </summary>
		static void CopyFields(object source, object copy, Dictionary<object, object> map)
		{
			if (source is Behaviour) ((Behaviour)copy).isEnabled = ((Behaviour)source).isEnabled;
			for (Type t = source.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType))) continue;
					f.SetValue(copy, CloneValue(f.GetValue(source), map));
				}
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CloneValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(CloneValue(source.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(CloneValue(item, map));
				return copy;
			}
			if (!value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
			object clone = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, clone, map);
			return clone;
		}

		internal static void QueueDestroy(Object obj) { if (obj != null) destroyQueue.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			// No OnDisable or OnDestroy reaches the scripts here, neither for Destroy nor for a
			// scene change. Unity calls both on the scripts of an object that goes.
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.childList.ToArray()) DestroyNow(child.go);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parentTransform != null) go.transform.parentTransform.childList.Remove(go.transform);
			}
			else if (obj is Component && !(obj is Transform)) ((Component)obj).go.components.Remove((Component)obj);
			obj.destroyed = true;
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The method by name, declared on the type or a base type (the most derived first).</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool oneArgument)
		{
			string key = type.FullName + ":" + name + (oneArgument ? "/1" : "/0");
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == (oneArgument ? 1 : 0)) { found = m; break; }
			methods[key] = found;
			return found;
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static object Call(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, false);
			return m == null ? null : Invoke(m, c, null);
		}

		static bool CallWith(Component c, string name, object value)
		{
			MethodInfo m = FindMethod(c.GetType(), name, true);
			if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
			{
				Invoke(m, c, new[] { value });
				return true;
			}
			m = FindMethod(c.GetType(), name, false);
			if (m == null) return false;
			Invoke(m, c, null);
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool withValue, bool requireReceiver)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				if (withValue) received |= CallWith(c, name, value);
				else { MethodInfo m = FindMethod(c.GetType(), name, false); if (m != null) { Invoke(m, c, null); received = true; } }
			}
			if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void RunStart(Behaviour b)
		{
			b.started = true;
			IEnumerator routine = Call(b, "Start") as IEnumerator;
			if (routine != null && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, routine);
		}

		static void Dispatch(string message)
		{
			foreach (Behaviour b in Receivers(message).ToArray())
				if (b.started && b.isEnabled && !b.destroyed && b.go.activeInHierarchy) Call(b, message);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { target = target, method = method, due = now + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			foreach (InvokeEntry e in invokes)
				if (e.target == (object)target && e.method == method) e.cancelled = true;
			invokes.RemoveAll(e => e.cancelled);
		}

		static void RunInvokes()
		{
			List<InvokeEntry> due = invokes.FindAll(e => e.due <= now + 1e-7);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (InvokeEntry e in due)
			{
				while (!e.cancelled && e.due <= now + 1e-7)
				{
					if (e.target.destroyed) { e.cancelled = true; break; }
					if (e.rate > 0) e.due += Math.Max(e.rate, 1e-3f); else e.cancelled = true;
					MethodInfo m = FindMethod(e.target.GetType(), e.method, false);
					if (m == null) { Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called."); e.cancelled = true; }
					else Invoke(m, e.target, null);
				}
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, routine = routine, frame = Time.frameCount };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines) if (r.owner == (object)owner) r.finished = true;
		}

		static void Step(Routine r)
		{
			bool moved;
			try { moved = r.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); moved = false; }
			r.finished = !moved;
			r.wait = moved ? r.routine.Current : null;
			r.frame = Time.frameCount;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.finished || r.owner.destroyed || !r.owner.go.activeInHierarchy) { r.finished = true; continue; }
				if (r.frame == Time.frameCount) continue;
				// Only an AsyncOperation holds a routine back. Any other yielded value resumes it
				// on the next frame, where Unity waits out a WaitForSeconds or the end of a
				// yielded coroutine.
				if (!(r.wait is AsyncOperation) || ((AsyncOperation)r.wait).isDone) Step(r);
			}
			routines.RemoveAll(r => r.finished);
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
