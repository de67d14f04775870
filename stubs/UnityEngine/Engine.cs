// Stand-in for Unity's engine, not Unity itself: the frame loop, scene loading, time, screen and
// application. The host registers a builder for each scene and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What one picture drawn this frame was: its texture's name, place and angle.</summary>
	public sealed class Drawing
	{
		public string texture;
		public Rect rect;
		public float angle;
	}

	/// <summary>Unity's part that the host drives: scenes, frames, triggers and what was drawn.</summary>
	public static class Engine
	{
		internal sealed class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static List<Action> triggers = new List<Action>();
		static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		internal static int? pendingLevel;
		internal static AsyncOperation pendingAsync;
		static int asyncFrame;
		static int frame;

		/// <summary>The pictures the last frame's OnGUI pass drew, in order.</summary>
		public static List<Drawing> drawn = new List<Drawing>();

		/// <summary>A tap for the next frame's GUI buttons, in GUI pixels (origin top-left).</summary>
		public static Vector2? tap;

		public static int loadedLevel { get; private set; } = -1;
		public static bool quit { get; internal set; }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void RegisterScene(int index, Action builder) { builders[index] = builder; }

		/// <summary>Destroys every object and builds scene index; Awake follows the builder.</summary>
		public static void LoadLevel(int index)
		{
			foreach (var o in objects)
			{
				o.destroyed = true;
				foreach (var c in o.components)
					c.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			triggers.Clear();
			pendingLevel = null;
			pendingAsync = null;
			loadedLevel = index;
			Time.timeSinceLevelLoad = 0f;
			building = true;
			builders[index]();
			building = false;
			foreach (var b in Behaviours())
				Send(b, "Awake");
		}

		/// <summary>Queues OnTriggerEnter (or OnTriggerStay) on target's scripts for the next frame.</summary>
		public static void Trigger(GameObject target, Collider other, bool stay)
		{
			triggers.Add(() =>
			{
				foreach (var b in Behaviours())
					if (b.gameObject == target)
						Send(b, stay ? "OnTriggerStay" : "OnTriggerEnter", other);
			});
		}

		internal static void Added(Component component)
		{
			var b = component as MonoBehaviour;
			if (!building && b != null)
				Send(b, "Awake");
		}

		/// <summary>Runs one frame of 1/50 s of game time.</summary>
		public static void Frame()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			var all = Behaviours();
			foreach (var b in all)
			{
				if (b.started || !Live(b))
					continue;
				b.started = true;
				var routine = Send(b, "Start") as IEnumerator;
				if (routine != null && routine.MoveNext())
					coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(b, routine));
			}
			// Unity runs FixedUpdate once for each fixed step that fits in the frame's time, so
			// zero or several times a frame; this stub runs it exactly once a frame unless
			// timeScale is zero.
			if (Time.timeScale > 0f)
				SendAll(all, "FixedUpdate");
			var queued = triggers.ToArray();
			triggers.Clear();
			foreach (var t in queued)
				t();
			SendAll(all, "Update");

			foreach (var i in invokes.ToArray())
			{
				if (i.due > Time.time || !Live(i.target))
					continue;
				invokes.Remove(i);
				Send(i.target, i.method);
			}
			foreach (var c in coroutines.ToArray())
			{
				var waiting = c.Value.Current as AsyncOperation;
				if (waiting != null && !waiting.isDone || !Live(c.Key))
					continue;
				if (!c.Value.MoveNext())
					coroutines.Remove(c);
			}

			drawn.Clear();
			GUI.tap = tap;
			tap = null;
			foreach (var b in all)
			{
				if (!Live(b))
					continue;
				GUI.color = Color.white;
				GUI.matrix = Matrix4x4.identity;
				Send(b, "OnGUI");
			}
			GUI.tap = null;
			Input.keys.Clear();

			if (pendingAsync != null && frame > asyncFrame)
			{
				pendingAsync.isDone = true;
				pendingLevel = pendingAsync.level;
			}
			if (pendingLevel.HasValue)
				LoadLevel(pendingLevel.Value);
			frame++;
		}

		internal static void LoadAsync(AsyncOperation operation)
		{
			pendingAsync = operation;
			asyncFrame = frame;
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.active;
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var o in objects.ToArray())
				foreach (var c in o.components.ToArray())
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		static void SendAll(List<MonoBehaviour> behaviours, string message)
		{
			foreach (var b in behaviours)
				if (b.started && Live(b))
					Send(b, message);
		}

		static object Send(MonoBehaviour b, string message, params object[] args)
		{
			var type = b.GetType();
			MethodInfo method;
			if (!methods.TryGetValue(type.FullName + "." + message, out method))
			{
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[type.FullName + "." + message] = method;
			}
			if (method == null)
				return null;
			try
			{
				return method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public class AsyncOperation
	{
		internal int level;
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>
		/// This stub always gives true; Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		/// <summary>Loads the scene at the end of the next frame.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			var operation = new AsyncOperation { level = index };
			Engine.LoadAsync(operation);
			return operation;
		}

		/// <summary>
		/// This stub only sets a flag for the host to stop on; Unity closes the built player.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// This stub fixes this at 0.02 s with no setter; 0.02 s is Unity's default, but Unity lets
		/// scripts set it.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// This stub gives a fixed 1280 by 720; Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
