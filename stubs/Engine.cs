// Stand-in for the Unity engine's player loop: scenes, messages, coroutines and invokes, run one frame per host call.
// Unity does not run here; a host program (example/, tests/) registers scene builders and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: scene builders in build order, and one call per frame with that frame's input.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<(MonoBehaviour owner, string method, double due, int frame)> invokes = new List<(MonoBehaviour, string, double, int)> ();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static readonly Dictionary<(Type, string), (MethodInfo method, bool takesValue)> methods = new Dictionary<(Type, string), (MethodInfo, bool)> ();
		internal static int frameCount, sceneIndex = -1, pending = -1;
		internal static double now;
		internal static bool building, press, release, overUI;
		internal static Touch? touch;

		/// <summary>Registers a scene; its build index is its place in the order of registration.</summary>
		public static void AddScene (string name, Action build)
		{
			scenes.Add ((name, build));
		}

		/// <summary>Keeps the object outside the open scene, as a prefab that Instantiate copies; it gets no messages.</summary>
		public static GameObject Prefab (GameObject go)
		{
			roots.Remove (go);
			return go;
		}

		internal static string sceneName (int index)
		{
			return index >= 0 && index < scenes.Count ? scenes[index].name : null;
		}

		internal static int sceneIndexOf (string name)
		{
			return scenes.FindIndex (s => s.name == name);
		}

		/// <summary>Forgets the open scene, the saved prefs and every stand-in's state, as a new start of the game.</summary>
		public static void Reset ()
		{
			roots.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			scenes.Clear ();
			LeanTween.tweens.Clear ();
			PlayerPrefs.DeleteAll ();
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.instance = null;
			frameCount = 0;
			sceneIndex = pending = -1;
			now = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}

		/// <summary>
		/// Runs one frame of dt seconds: the pending scene load, Start, Update, coroutines and invokes that fall due,
		/// LateUpdate and tweens. The input holds for this frame only.
		/// </summary>
		public static void Frame (float dt, Touch? touch = null, bool press = false, bool release = false, bool overUI = false)
		{
			(Engine.touch, Engine.press, Engine.release, Engine.overUI) = (touch, press, release, overUI);
			if (pending >= 0) {
				open ();
			}
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			now += Time.deltaTime;
			foreach (var b in live ()) {
				if (b.on && !b.started) {
					b.started = true;
					b.send ("Start");
				}
			}
			foreach (var b in live ()) {
				if (b.on && b.started) {
					b.send ("Update");
				}
			}
			foreach (var c in coroutines.ToList ()) {
				if (!c.done && frameCount > c.frame && now >= c.resumeAt) {
					c.step ();
				}
			}
			coroutines.RemoveAll (c => c.done);
			foreach (var i in invokes.Where (i => frameCount > i.frame && now >= i.due).ToList ()) {
				invokes.Remove (i);
				if (inScene (i.owner.gameObject)) {
					i.owner.send (i.method);
				}
			}
			foreach (var b in live ()) {
				if (b.on && b.started) {
					b.send ("LateUpdate");
				}
			}
			LeanTween.update ();
			(Engine.touch, Engine.press, Engine.release, Engine.overUI) = (null, false, false, false);
		}

		/// <summary>Drops the open scene's objects, disabling them, and builds the pending one whole before any message.</summary>
		static void open ()
		{
			var old = roots.ToList ();
			roots.Clear ();
			old.ForEach (sync);
			coroutines.Clear ();
			invokes.Clear ();
			LeanTween.tweens.Clear ();
			sceneIndex = pending;
			pending = -1;
			building = true;
			try {
				scenes[sceneIndex].build ();
			} finally {
				building = false;
			}
			roots.ToList ().ForEach (sync);
		}

		internal static void load (int index, string name)
		{
			if (sceneName (index) == null) {
				Debug.Log ("Scene '" + (name ?? index.ToString ()) + "' couldn't be loaded: it is not in the build");
				return;
			}
			pending = index;
		}

		internal static bool inScene (GameObject go)
		{
			return go.activeInHierarchy && roots.Contains (go.transform.root.gameObject);
		}

		/// <summary>Every component of type T on an active object of the open scene, in hierarchy order.</summary>
		internal static List<T> all<T> ()
		{
			var found = new List<T> ();
			void walk (GameObject go)
			{
				if (!go.activeSelf) {
					return;
				}
				found.AddRange (go.components.OfType<T> ());
				go.transform.children.ForEach (t => walk (t.gameObject));
			}
			roots.ForEach (walk);
			return found;
		}

		static List<MonoBehaviour> live ()
		{
			return all<MonoBehaviour> ().Where (b => b.on).ToList ();
		}

		/// <summary>
		/// Sends Awake, OnEnable and OnDisable where an object's active-and-enabled state changed, here and below;
		/// stops the coroutines of objects no longer active. Waits while a scene is being built.
		/// </summary>
		internal static void sync (GameObject go)
		{
			if (building) {
				return;
			}
			foreach (var b in go.components.OfType<MonoBehaviour> ().ToList ()) {
				if (inScene (go) && !b.awoken) {
					b.awoken = true;
					b.send ("Awake");
				}
				bool on = b.enabled && inScene (go);
				if (on != b.on) {
					b.on = on;
					b.send (on ? "OnEnable" : "OnDisable");
				}
				if (!inScene (go)) {
					coroutines.Where (c => c.owner == b).ToList ().ForEach (c => c.done = true);
				}
			}
			go.transform.children.ToList ().ForEach (t => sync (t.gameObject));
		}

		/// <summary>Calls a method by name whatever its access, as Unity's messages do; an exception is printed, as Unity logs it.</summary>
		internal static void send (MonoBehaviour target, string method, object value)
		{
			var key = (target.GetType (), method);
			if (!methods.TryGetValue (key, out var found)) {
				MethodInfo m = null;
				for (Type t = key.Item1; m == null && t != typeof (MonoBehaviour); t = t.BaseType) {
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == method);
				}
				methods[key] = found = (m, m?.GetParameters ().Length > 0);
			}
			if (found.method == null) {
				return;
			}
			try {
				found.method.Invoke (target, found.takesValue ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				report (e.InnerException);
			}
		}

		internal static void report (Exception e)
		{
			Console.WriteLine ("exception: " + e.GetType ().Name + ": " + e.Message + " " + e.StackTrace?.Split ('\n')[0].Trim ());
		}
	}

	/// <summary>A running coroutine: resumes the frame after a null yield, or once scaled time passes a WaitForSeconds.</summary>
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal double resumeAt;

		internal void step ()
		{
			try {
				if (!routine.MoveNext ()) {
					done = true;
					return;
				}
			} catch (Exception e) {
				Engine.report (e);
				done = true;
				return;
			}
			frame = Engine.frameCount;
			resumeAt = Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;

		public string name => Engine.sceneName (buildIndex);

		public GameObject[] GetRootGameObjects ()
		{
			return Engine.roots.ToArray ();
		}
	}

	/// <summary>Loads replace the open scene at the start of the next frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.load (Engine.sceneIndexOf (sceneName), sceneName);
		}

		public static void LoadScene (int sceneBuildIndex)
		{
			Engine.load (sceneBuildIndex, null);
		}

		public static void LoadSceneAsync (string sceneName)
		{
			LoadScene (sceneName);
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { buildIndex = Engine.sceneIndex };
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem ();

		/// <summary>True while the host clicks a button.</summary>
		public bool IsPointerOverGameObject ()
		{
			return Engine.overUI;
		}
	}
}

namespace UnityEngine.Analytics
{
}

namespace UnityEngine.Advertisements
{
}
