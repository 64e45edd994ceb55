// Stand-in for the Unity engine: the player loop. It keeps the objects, calls the scripts' messages,
// runs coroutines and invokes, loads scenes and, for the host, runs frames and sets the keys held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;
	}

	public static class UnityPlayer
	{
		class Scene { public string name; public int index; public Action build; }
		class Invocation { public MonoBehaviour owner; public string method; public float due; }
		class Pending { public Object obj; public float due; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Scene> scenes = new List<Scene>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Pending> destroys = new List<Pending>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<GameObject> loadCreated;
		static Scene current;
		static string pendingLoad;
		internal static readonly List<AsyncOperation> loadOperations = new List<AsyncOperation>();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
		static HashSet<KeyCode> next = new HashSet<KeyCode>();

		// ---- For the host ----

		/// <summary>Registers a scene's builder under its name and its build index.</summary>
		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			scenes.Add(new Scene { name = name, index = buildIndex, build = build });
		}

		/// <summary>Loads a scene at once, as the player does at start.</summary>
		public static void LoadScene(string name) { Load(FindScene(name)); }

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			// No maximum applies here, unlike Unity, which caps deltaTime at
			// Time.maximumDeltaTime.
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			previous = held;
			held = next;

			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed)
				{
					mb.started = true;
					object result = Call(mb, "Start");
					if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
				}
			Message("Update");
			foreach (Invocation inv in invocations.Where(i => i.due <= Time.time).ToList())
			{
				invocations.Remove(inv);
				if (Live(inv.owner)) Call(inv.owner, inv.method, null);
			}
			ResumeCoroutines(false);
			foreach (NavMeshAgent agent in Components<NavMeshAgent>()) agent.Move();
			// Triggers are checked here, after Update and the coroutines, and no FixedUpdate
			// message is ever sent; Unity runs FixedUpdate and its physics step, trigger messages
			// included, before Update.
			Physics.UpdateTriggers();
			Message("LateUpdate");
			ResumeCoroutines(true);
			EndOfFrame();
		}

		/// <summary>The keys held down from the next frame on.</summary>
		public static void SetKeys(params KeyCode[] keys) { next = new HashSet<KeyCode>(keys); }

		/// <summary>The text file that PlayerPrefs is saved to; setting it reads the saved values.</summary>
		public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.file = value; PlayerPrefs.Load(); } }

		/// <summary>A new prefab: an asset that is never in a scene and is only copied by Instantiate.</summary>
		public static GameObject Prefab(string name) { var go = new GameObject(name); go.prefab = true; return go; }

		/// <summary>Quits: every object, kept ones too, is destroyed and time starts again.</summary>
		public static void Quit()
		{
			// No OnApplicationQuit message is sent before the objects are destroyed, whereas Unity
			// sends it to every script when the application quits.
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			invocations.Clear();
			destroys.Clear();
			loadOperations.Clear();
			pendingLoad = null;
			current = null;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			held = new HashSet<KeyCode>();
			previous = new HashSet<KeyCode>();
			next = new HashSet<KeyCode>();
		}

		// ---- Scenes ----

		internal static string loadedLevelName { get { return current == null ? "" : current.name; } }
		internal static int loadedLevel { get { return current == null ? -1 : current.index; } }

		static Scene FindScene(string name)
		{
			Scene s = scenes.FirstOrDefault(x => x.name == name);
			if (s == null) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return s;
		}

		internal static void CheckScene(string name) { FindScene(name); }
		internal static void RequestLoad(string name) { FindScene(name); pendingLoad = name; }
		internal static void RequestLoad(int index)
		{
			Scene s = scenes.FirstOrDefault(x => x.index == index);
			if (s == null) throw new ArgumentException("Scene with build index " + index + " couldn't be loaded.");
			pendingLoad = s.name;
		}

		static void Load(Scene scene)
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept && !g.prefab).ToList()) DestroyNow(go);
			current = scenes.First(x => x.index == scene.index);
			loadCreated = new List<GameObject>();
			try { scene.build(); }
			finally
			{
				List<GameObject> created = loadCreated;
				loadCreated = null;
				foreach (GameObject go in created) if (!go.destroyed && go.activeInHierarchy && !IsAsset(go)) Activate(go);
			}
			// No OnLevelWasLoaded message follows the load here, as Unity sends after a scene has
			// loaded.
			ProcessDestroys();
		}

		static void EndOfFrame()
		{
			ProcessDestroys();
			foreach (AsyncOperation op in loadOperations.ToList())
			{
				op.progress = Math.Min(0.9f, op.progress + 0.3f);
				if (op.progress >= 0.9f && pendingLoad == null)
				{
					loadOperations.Remove(op);
					pendingLoad = op.sceneName;
					op.progress = 1f;
					op.isDone = true;
				}
			}
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				Load(FindScene(name));
			}
		}

		// ---- Objects and life cycle ----

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (loadCreated != null) loadCreated.Add(go);
		}

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !IsAsset(g)).ToList(); }

		static bool IsAsset(GameObject go) { return go.transform.root.gameObject.prefab; }
		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy && !IsAsset(mb.gameObject); }

		static List<MonoBehaviour> Behaviours() { return Components<MonoBehaviour>(); }
		static List<T> Components<T>() where T : Component
		{
			return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		static void Message(string name)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && Live(mb)) Call(mb, name);
		}

		internal static void Created(GameObject root)
		{
			if (loadCreated == null && root.activeInHierarchy && !IsAsset(root)) ActivateTree(root);
		}

		internal static void ComponentAdded(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && loadCreated == null && Live(mb)) Activate(mb);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || loadCreated != null || IsAsset(go)) return;
			if (now) ActivateTree(go); else DeactivateTree(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || !Live(mb)) return;
			if (mb.enabled && !mb.onEnableCalled) { mb.onEnableCalled = true; Call(mb, "OnEnable"); }
			else if (!mb.enabled && mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
		}

		static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			Activate(go);
			foreach (Transform child in go.transform.children.ToList()) ActivateTree(child.gameObject);
		}

		static void Activate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed) { mb.onEnableCalled = true; Call(mb, "OnEnable"); }
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb);
			foreach (Transform child in go.transform.children.ToList()) DeactivateTree(child.gameObject);
		}

		// Its coroutines and invokes stop, and OnDisable is called when OnEnable was.
		static void Deactivate(MonoBehaviour mb)
		{
			StopCoroutines(mb, null);
			CancelInvoke(mb, null);
			if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
		}

		internal static void QueueDestroy(Object obj, float t) { destroys.Add(new Pending { obj = obj, due = Time.time + t }); }

		static void ProcessDestroys()
		{
			foreach (Pending p in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(p);
				DestroyNow(p.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				DestroyTree(go);
				go.transform.AttachTo(null);
				return;
			}
			var c = obj as Component;
			// Destroying a Transform destroys its whole GameObject in this stub; Unity refuses
			// with an error and asks for the GameObject to be destroyed instead.
			if (c is Transform) { DestroyNow(c.gameObject); return; }
			if (c != null)
			{
				var mb = c as MonoBehaviour;
				if (mb != null)
				{
					Deactivate(mb);
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				Deactivate(mb);
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		// ---- Messages ----

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[key] = m;
		}

		static object Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			return m == null ? null : Run(mb, m, new object[0]);
		}

		/// <summary>Calls a method of a script by name, with one argument when a value is given (or when it takes one).</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = (value == null ? Find(mb.GetType(), name, 0) : null) ?? Find(mb.GetType(), name, 1);
			if (m == null) return false;
			Run(mb, m, m.GetParameters().Length == 0 ? new object[0] : new[] { value });
			return true;
		}

		static object Run(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains("System.Reflection") && !l.Contains("System.RuntimeMethodHandle")).Take(6)));
		}

		// ---- Coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			var co = new Coroutine { owner = mb, routine = routine };
			if (!Live(mb))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			co.waitingFor = co.routine.Current;
			co.yieldFrame = Time.frameCount;
			var wait = co.waitingFor as WaitForSeconds;
			if (wait != null) co.resumeAt = Time.time + wait.seconds;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || !Live(co.owner)) { if (!co.done && co.owner.destroyed) coroutines.Remove(co); continue; }
				object w = co.waitingFor;
				bool ready;
				// A yielded Coroutine falls to the last branch and resumes on the next frame here,
				// whereas Unity waits until that coroutine has finished.
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = Time.frameCount > co.yieldFrame;
				if (ready) Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, mb) && (routine == null || c.routine == routine)).ToList())
			{
				co.done = true;
				coroutines.Remove(co);
			}
		}

		internal static void Invoke(MonoBehaviour mb, string method, float time) { invocations.Add(new Invocation { owner = mb, method = method, due = Time.time + time }); }
		internal static void CancelInvoke(MonoBehaviour mb, string method) { invocations.RemoveAll(i => ReferenceEquals(i.owner, mb) && (method == null || i.method == method)); }
	}
}
