// The host's side of the engine stand-in: what a real engine does around the scripts. It keeps the live
// objects, runs the frame loop and coroutines, delivers messages by name and switches scenes; the program
// that plays the game calls the public members here to build scenes, step frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal double since;
	}

	public static class Host
	{
		internal static readonly List<GameObject> Live = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static string pendingScene;
		internal static AsyncOperation pendingLoad;
		static double fixedTime;

		// Builds the named scene's objects; set by the program that plays the game.
		public static Action<string> SceneBuilder;
		public static string SceneName { get; private set; }
		public static bool QuitRequested { get { return Application.quit; } }
		public static IList<Drawn> Drawn { get { return GUI.drawn; } }
		public static IEnumerable<GameObject> Objects { get { return Live; } }

		// Clears every object, value and clock, as a fresh start of the program.
		public static void Reset()
		{
			foreach (var go in Live.ToList()) DestroyObject(go);
			coroutines.Clear();
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			GUI.drawn.Clear();
			Time.now = fixedTime = 0;
			Time.timeScale = 1;
			Application.quit = false;
			pendingScene = null;
			pendingLoad = null;
			GUI.click = null;
			Input.keysUp.Clear();
			Input.touches = new Touch[0];
		}

		public static void LoadScene(string name)
		{
			foreach (var go in Live.Where(g => !g.keepOnLoad && g.transform.parent == null).ToList()) DestroyObject(go);
			SceneName = name;
			SceneBuilder(name);
		}

		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }
		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }

		// One frame: awake and start new scripts, fixed steps with physics, updates, coroutines, late updates, GUI.
		public static void Step()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.now += Time.deltaTime;
			ForEachScript(s => !s.awoken, s => { s.awoken = true; Call(s, "Awake", null); });
			ForEachScript(s => !s.started, s => { s.started = true; Call(s, "Start", null); });
			while (Time.timeScale > 0 && fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				ForEachScript(s => s.started, s => Call(s, "FixedUpdate", null));
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = frameDelta;
			}
			ForEachScript(s => s.started, s => Call(s, "Update", null));
			RunCoroutines();
			ForEachScript(s => s.started, s => Call(s, "LateUpdate", null));
			// A click is an input event of its own: one GUI pass takes it, then the repaint pass draws the result.
			if (GUI.click != null) ForEachScript(s => s.started, s => Call(s, "OnGUI", null));
			GUI.click = null;
			GUI.drawn.Clear();
			ForEachScript(s => s.started, s => Call(s, "OnGUI", null));
			Input.keysUp.Clear();
			Input.touches = new Touch[0];
			if (pendingLoad != null && (pendingLoad.remaining -= Time.fixedDeltaTime) < 1e-4f)
			{
				pendingScene = pendingLoad.scene;
				pendingLoad.isDone = true;
				pendingLoad = null;
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static void ForEachScript(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> action)
		{
			foreach (var go in Live.ToList())
				foreach (var script in go.components.OfType<MonoBehaviour>().ToList())
					if (!script.destroyed && go.activeInHierarchy && script.enabled && which(script)) action(script);
		}

		// Calls the named method of a script, public or not, inherited too, with the value if it takes one.
		internal static bool Call(MonoBehaviour script, string name, object value)
		{
			MethodInfo method;
			var key = Tuple.Create(script.GetType(), name);
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = script.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[key] = method;
			}
			if (method == null) return false;
			var parameters = method.GetParameters();
			object result;
			try
			{
				Type wanted = parameters.Length == 0 ? null : parameters[0].ParameterType;
				result = method.Invoke(script, wanted == null ? null : new[] { value == null || wanted.IsInstanceOfType(value) ? value : Convert.ChangeType(value, wanted) });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator) StartCoroutine(script, (IEnumerator)result);
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (Advance(c)) coroutines.Add(c);
			return c;
		}

		static bool Advance(Coroutine c)
		{
			if (!c.routine.MoveNext()) return false;
			c.waitFor = c.routine.Current;
			c.since = Time.now;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (var c in coroutines.ToList())
			{
				if (!c.owner || !c.owner.gameObject) { coroutines.Remove(c); continue; }
				var wait = c.waitFor as WaitForSeconds;
				var load = c.waitFor as AsyncOperation;
				if ((wait != null && Time.now < c.since + wait.seconds - 1e-6) || (load != null && !load.isDone)) continue;
				if (!Advance(c)) coroutines.Remove(c);
			}
		}

		internal static void DestroyObject(GameObject go)
		{
			foreach (var child in go.transform.Children.ToList()) DestroyObject(child.gameObject);
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			Live.Remove(go);
		}
	}
}
