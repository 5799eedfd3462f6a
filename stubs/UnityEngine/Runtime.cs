// Stand-in for the Unity engine's player loop: scene loading, the script life cycle (Awake, Start,
// Update, OnDestroy, OnApplicationPause, OnMouse*), coroutines, Invoke, delayed Destroy and input.
// Time is simulated: every frame advances it by a fixed step. The player (stubs/Player) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Runtime
	{
		/// <summary>
		/// Every frame advances Time by this fixed 1/30 s, so one simulated second is exactly 30
		/// frames. Unity instead measures how long each real frame took.
		/// </summary>
		public const float Step = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static int frame;

		internal static bool Loading;

		/// <summary>Builds the named scene's objects; the player sets it.</summary>
		public static Action<string> BuildScene;
		/// <summary>Every line the engine prints (logs, sounds, ads, URLs, scene loads).</summary>
		public static event Action<string> Printed;
		/// <summary>Errors and exceptions printed since the last Reset.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static string SceneName { get; private set; } = "";

		public static void Print(string line)
		{
			Console.WriteLine(line);
			Printed?.Invoke(line);
		}

		internal static void Error(string line)
		{
			Errors.Add(line);
			Print(line);
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(go => !go.destroyed).ToList();
		}

		/// <summary>Every object of the scene, inactive ones included, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return Live(); } }

		internal static void Register(GameObject go) { objects.Add(go); }

		#region Life cycle
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				if (found != null) break;
			}
			return methods[(type, name)] = found;
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static object Message(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null || m.GetParameters().Length != args.Length) return null;
			return Call(mb, m, args);
		}

		static void Report(Exception e)
		{
			string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Error("[exception] " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static void Added(MonoBehaviour mb)
		{
			behaviours.Add(mb);
			if (!Loading && mb.gameObject.activeInHierarchy) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Message(mb, "Awake");
		}

		internal static void Activated(GameObject go)
		{
			if (Loading) return;
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (mb.gameObject.activeInHierarchy) Awake(mb);
			}
		}

		/// <summary>Deactivating an object stops the coroutines of its scripts, as in Unity.</summary>
		internal static void Deactivated(GameObject go)
		{
			foreach (Coroutine c in routines)
			{
				if (!c.owner.gameObject.activeInHierarchy) c.done = true;
			}
		}

		/// <summary>Makes objects as a scene load does: their scripts wake once all are made.</summary>
		public static void Build(Action make)
		{
			Loading = true;
			try
			{
				make();
			}
			finally
			{
				Loading = false;
			}
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (mb.gameObject.activeInHierarchy) Awake(mb);
			}
			DestroyDue();
		}

		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject go in objects.ToList())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			}
			SceneName = name;
			Print("[scene] " + name);
			Build(() => BuildScene?.Invoke(name));
		}

		internal static void RequestScene(string name)
		{
			pendingScene = name;
		}

		/// <summary>Removes every object, the kept ones too, and everything waiting.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
			{
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			}
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			Errors.Clear();
			pendingScene = null;
			SceneName = "";
			Input.Release();
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (mb.awoken && !mb.destroyed) Message(mb, "OnApplicationPause", paused);
			}
		}

		/// <summary>True while a coroutine, an Invoke, a delayed Destroy or a scene load is pending.</summary>
		public static bool Waiting
		{
			get
			{
				return pendingScene != null || invokes.Count > 0 || destroys.Count > 0 || routines.Any(c => !c.done)
					|| behaviours.Any(mb => !mb.started && !mb.destroyed && mb.awoken && mb.isActiveAndEnabled);
			}
		}

		public static void Frame()
		{
			frame++;
			Time.Advance(Step);
			MouseEvents();
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (mb.started || mb.destroyed || !mb.awoken || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				if (Message(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, "Start");
			}
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Message(mb, "Update");
			}
			foreach (Coroutine c in routines.ToList())
			{
				if (!c.done && Ready(c)) Advance(c);
			}
			routines.RemoveAll(c => c.done);
			foreach (var call in invokes.ToList())
			{
				if (call.at > Time.time + 1e-4f) continue;
				invokes.Remove(call);
				if (!call.owner.destroyed) Message(call.owner, call.method);
			}
			DestroyDue();
			Input.EndFrame();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static void MouseEvents()
		{
			if (Input.down)
			{
				Input.pressed = Physics.HitAt(Input.mousePosition)?.gameObject;
				Send(Input.pressed, "OnMouseDown");
			}
			else if (Input.held && Input.pressed)
			{
				Send(Input.pressed, "OnMouseDrag");
			}
			// Here OnMouseOver goes only to the pressed object, and only while the button is held
			// over it. This loop sends no OnMouseUp, OnMouseEnter or OnMouseExit. Unity sends
			// OnMouseOver every frame the pointer is over a collider, pressed or not, and sends
			// OnMouseUp on release.
			if (Input.held && Input.pressed && Physics.HitAt(Input.mousePosition)?.gameObject == Input.pressed)
			{
				Send(Input.pressed, "OnMouseOver");
			}
		}

		static void Send(GameObject go, string name)
		{
			if (go == null) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.isActiveAndEnabled) Message(mb, name);
			}
		}
		#endregion

		#region Coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Error("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in routines)
			{
				if (c.owner == owner && (name == null || c.methodName == name)) c.done = true;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed)
			{
				c.done = true;
				return false;
			}
			switch (c.waitingFor)
			{
				case float until: return Time.time + 1e-4f >= until;
				case int startFrame: return frame > startFrame;
				case WaitWhile w: return !w.predicate();
				case Coroutine inner: return inner.done;
				default: return true;
			}
		}

		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					break;
				}
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				switch (top.Current)
				{
					case IEnumerator nested: c.stack.Push(nested); continue;
					case WaitForSeconds w: c.waitingFor = Time.time + w.seconds; break;
					case WaitWhile w: c.waitingFor = w.predicate() ? (object)w : frame; break;
					case Coroutine inner: c.waitingFor = inner.done ? (object)frame : inner; break;
					default: c.waitingFor = frame; break;
				}
				return;
			}
			c.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add((owner, method, Time.time + delay));
		}
		#endregion

		#region Destroy
		internal static void ScheduleDestroy(Object obj, float at)
		{
			destroys.Add((obj, at));
		}

		static void DestroyDue()
		{
			foreach (var d in destroys.ToList())
			{
				if (d.at > Time.time + 1e-4f) continue;
				destroys.Remove(d);
				if (d.obj is GameObject go) DestroyNow(go);
				else if (d.obj is Component c) DestroyComponent(c);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToList()) DestroyComponent(c);
			go.destroyed = true;
			go.transform.SetParent(null, false);
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken) Message(mb, "OnDestroy");
				StopCoroutines(mb, null);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}
		#endregion
	}
}
