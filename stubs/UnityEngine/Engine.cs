// Stand-in-only part of the engine stand-in: the player loop (frames, messages, coroutines, invokes, destroys,
// scene loads) run on one thread, with a task scheduler so task continuations come back to that thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static partial class Engine
	{
		public static Action<int> BuildScene;
		public static Func<string, int> SceneIndex;
		// Optional hook: scene index -> name, for Application.loadedLevelName (the index as text when unset).
		public static Func<int, string> SceneName;
		public static float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static GameObject creating;
		static int building;
		internal static double time, unscaledTime;
		internal static float deltaTime, timeScale = 1f;
		internal static int frameCount;
		internal static bool inEndOfFrame, quit;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		internal static int level;
		internal static string levelName = "";
		static int pendingLoad = -1;
		static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
		}

		public static bool HasQuit { get { return quit; } }
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(go => !go.IsPrefab).ToArray(); } }

		public static GameObject NewPrefab(string name) { return new GameObject(name) { prefab = true }; }
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }
		public static void LoadScene(int index) { Call(() => Load(index)); }
		public static void Pause(bool paused) { Call(() => SendAll("OnApplicationPause", paused)); }
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--)
				Frame();
		}

		public static void Frame()
		{
			Call(() =>
			{
				frameCount++;
				unscaledTime += FrameTime;
				// Each frame advances time by the fixed FrameTime times timeScale; Unity measures
				// real elapsed time between frames.
				deltaTime = FrameTime * timeScale;
				time += deltaTime;
				keysDown = keysPressed;
				keysPressed = new HashSet<KeyCode>();
				for (bool more = true; more;)
				{
					more = false;
					foreach (MonoBehaviour b in behaviours.ToArray())
						if (b.enableSent && !b.startSent)
						{
							b.startSent = more = true;
							Send(b, "Start");
						}
				}
				// FixedUpdate runs once per frame here; Unity runs it on its own fixed timestep,
				// zero or more times per frame.
				ForLive("FixedUpdate");
				ForLive("Update");
				foreach (Invocation i in invokes.ToArray())
					if (invokes.Contains(i) && time >= i.due - 1e-5)
					{
						if (i.rate >= 0f)
							i.due += Math.Max(i.rate, 1e-3);
						else
							invokes.Remove(i);
						SendByName(i.owner, i.method, null);
					}
				StepCoroutines();
				scheduler.Pump();
				ForLive("LateUpdate");
				inEndOfFrame = true;
				StepCoroutines();
				inEndOfFrame = false;
				scheduler.Pump();
				foreach (var d in destroys.ToArray())
					if (time >= d.Value - 1e-5)
					{
						destroys.Remove(d);
						DestroyNow(d.Key);
					}
				if (pendingLoad >= 0)
				{
					int index = pendingLoad;
					pendingLoad = -1;
					Load(index);
				}
			});
		}

		public static void Reset()
		{
			Call(() =>
			{
				// OnDestroy handlers may create new singletons: destroy until nothing is left.
				for (int pass = 0; pass < 5 && objects.Count > 0; pass++)
					foreach (GameObject go in objects.ToArray())
						if (go.transform.parent == null)
							DestroyNow(go);
			});
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingOps.Clear();
			keysDown.Clear();
			keysPressed.Clear();
			time = unscaledTime = 0;
			deltaTime = 0f;
			timeScale = 1f;
			AudioListener.volume = 1f;
			frameCount = level = 0;
			levelName = "";
			pendingLoad = -1;
			quit = false;
			PlayerPrefs.Forget();
			Resources.Forget();
			Application.logCallback = null;
			// A quit ends the process in Unity: the next run starts without the quitting flags the singletons keep in statics.
			foreach (Type t in typeof(GameObject).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && !t.ContainsGenericParameters))
				for (Type b = t; b != typeof(MonoBehaviour); b = b.BaseType)
					b.GetField("applicationIsQuitting", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(null, false);
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready(inEndOfFrame))
					c.Step();
			coroutines.RemoveAll(c => c.done);
		}

		static void ForLive(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.enableSent && b.startSent)
					Send(b, message);
		}

		internal static void SendAll(string message, object arg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.enableSent)
					Send(b, message, arg);
		}

		// Scenes

		internal static void RequestLoad(int index, AsyncOperation op)
		{
			pendingLoad = index;
			if (op != null)
				pendingOps.Add(op);
		}

		static void Load(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept && !go.prefab)
					DestroyNow(go);
			level = index;
			levelName = SceneName?.Invoke(index) ?? index.ToString();
			building++;
			try
			{
				BuildScene?.Invoke(index);
			}
			finally
			{
				building--;
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				Sync(b);
			SendAll("OnLevelWasLoaded", index);
			foreach (AsyncOperation op in pendingOps)
				op.isDone = true;
			pendingOps.Clear();
		}

		// Components and messages

		internal static Component AddInternal(GameObject go, Type type)
		{
			creating = go;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
			finally
			{
				creating = null;
			}
			go.components.Add(c);
			if (c is MonoBehaviour b)
				behaviours.Add(b);
			return c;
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's active state and enabled flag.
		internal static void Sync(MonoBehaviour b)
		{
			if (building > 0 || b.wasDestroyed)
				return;
			GameObject go = b.gameObject;
			bool active = go.activeInHierarchy && !go.IsPrefab;
			if (active && !b.awakeSent)
			{
				b.awakeSent = true;
				Send(b, "Awake");
				active = !b.wasDestroyed && go.activeInHierarchy && !go.IsPrefab;
			}
			bool on = active && b.enabled;
			if (on && !b.enableSent)
			{
				b.enableSent = true;
				Send(b, "OnEnable");
			}
			else if (!on && b.enableSent)
			{
				b.enableSent = false;
				Send(b, "OnDisable");
			}
			if (!active)
				foreach (Coroutine c in coroutines)
					if (c.owner == b)
						c.done = true;
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b)
					Sync(b);
			foreach (Transform t in go.transform.children.ToArray())
				SyncTree(t.gameObject);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Method(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out MethodInfo m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[(type, name, argc)] = m;
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static void Send(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), message, arg == null ? 0 : 1);
			if (m != null && Invoke(b, m, arg == null ? null : new[] { arg }) is System.Collections.IEnumerator e)
				b.StartCoroutine(e);
		}

		// Calls a method by name with the argument if it takes one (Invoke, SendMessage, StartCoroutine by name).
		internal static object Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name, 1) ?? Method(b.GetType(), name, 0);
			if (m == null)
				return null;
			return Invoke(b, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
		}

		internal static bool SendByName(MonoBehaviour b, string name, object arg)
		{
			if (b.wasDestroyed || (Method(b.GetType(), name, 1) ?? Method(b.GetType(), name, 0)) == null)
				return false;
			Call(b, name, arg);
			return true;
		}

		// Destroying

		internal static void Destroy(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null))
				destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.wasDestroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Component c in go.components.ToArray())
					if (!(c is Transform))
						DestroyNow(c);
				foreach (Transform t in go.transform.children.ToArray())
					DestroyNow(t.gameObject);
				go.transform.SetParent(null, false);
				go.transform.wasDestroyed = go.wasDestroyed = true;
				objects.Remove(go);
				return;
			}
			if (obj is Transform)
				return;
			if (obj is MonoBehaviour b)
			{
				if (b.enableSent)
				{
					b.enableSent = false;
					Send(b, "OnDisable");
				}
				if (b.awakeSent)
					Send(b, "OnDestroy");
				coroutines.ForEach(c => c.done |= c.owner == b);
				invokes.RemoveAll(i => i.owner == b);
				behaviours.Remove(b);
			}
			obj.wasDestroyed = true;
			(obj as Component)?.gameObject?.components.Remove((Component)obj);
		}

		// Main thread: script code runs in tasks of this scheduler, pumped on the calling thread.

		static readonly MainScheduler scheduler = new MainScheduler();
		static readonly MainContext context = new MainContext();

		// Runs code the way the player's main thread runs scripts (used by every frame; also for a tap between frames).
		public static void Call(Action action)
		{
			SynchronizationContext previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(context);
			try
			{
				Task task = Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, scheduler);
				scheduler.Pump();
				task.GetAwaiter().GetResult();
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(previous);
			}
		}

		sealed class MainScheduler : TaskScheduler
		{
			readonly System.Collections.Concurrent.ConcurrentQueue<Task> queue = new System.Collections.Concurrent.ConcurrentQueue<Task>();
			Thread thread;
			protected override void QueueTask(Task task) { queue.Enqueue(task); }
			protected override bool TryExecuteTaskInline(Task task, bool queued) { return Thread.CurrentThread == thread && TryExecuteTask(task); }
			protected override IEnumerable<Task> GetScheduledTasks() { return queue.ToArray(); }
			public void Pump()
			{
				thread = Thread.CurrentThread;
				while (queue.TryDequeue(out Task task))
					TryExecuteTask(task);
			}
		}

		sealed class MainContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state)
			{
				Task.Factory.StartNew(() => d(state), CancellationToken.None, TaskCreationOptions.None, scheduler);
			}
			public override void Send(SendOrPostCallback d, object state) { Post(d, state); }
			public override SynchronizationContext CreateCopy() { return this; }
		}
	}
}
