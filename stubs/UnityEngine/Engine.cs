// Stand-in for the game engine's services: application, screen, input, time, log, audio (a device: it prints
// what plays), renderer and camera, saved preferences, and what a coroutine may wait for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, Android }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		internal static bool quit;
		public static void LoadLevel(string name) { Host.pendingScene = name; }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.pendingLoad = new AsyncOperation { scene = name }; }
		public static void Quit() { quit = true; }
		/// <summary>
		/// Only prints the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
	}

	public static class Input
	{
		internal static readonly List<KeyCode> keysUp = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Time
	{
		/// <summary>
		/// A constant here, where Unity lets scripts set the fixed step.
		/// </summary>
		public const float fixedDeltaTime = 0.02f;
		internal static double now;
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake;
		public bool isPlaying { get; private set; }

		static string Name(AudioClip c) { return c ? c.name : "(no clip)"; }
		static string Level(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

		/// <summary>
		/// isPlaying stays true until Pause or Stop, even for a clip that does not loop; in Unity
		/// it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; Console.WriteLine("Audio: play " + Name(clip) + " at volume " + Level(volume)); }
		public void Pause() { isPlaying = false; Console.WriteLine("Audio: pause " + Name(clip)); }
		public void Stop() { isPlaying = false; Console.WriteLine("Audio: stop " + Name(clip)); }
		public void PlayOneShot(AudioClip shot) { PlayOneShot(shot, 1f); }
		public void PlayOneShot(AudioClip shot, float volumeScale) { Console.WriteLine("Audio: play once " + Name(shot) + " at volume " + Level(volume * volumeScale)); }
	}

	public class Material
	{
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Camera : Behaviour { }

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		// The scene it loads, and the play left until that scene replaces the running one.
		internal string scene;
		internal float remaining = 1f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		// The host's part: the file that keeps the values between runs, one "key<TAB>type<TAB>value" a line.
		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
					: parts[1] == "float" ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
		}

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
				+ "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}
	}
}
