using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// A fresh start of the example at the scene; the prefs are set before its first frame.
	public static Session Open(string scene, out string first, Action prefs = null, bool android = false, int width = 800, int height = 480)
	{
		var session = new Session(scene, null, android, width, height);
		if (prefs != null) prefs();
		first = session.Run("");
		return session;
	}

	// The gameplay scene at the stored level, with the race started.
	public static Session Race(int storedLevel = 0)
	{
		string first;
		var session = Open("GameplayScene", out first, () => PlayerPrefs.SetInt("GameLevel", storedLevel));
		session.Run("wait 3.1");
		return session;
	}

	// A command that leads to the loading scene, then the second of play that loading takes.
	public static string Loaded(Session session, string command) { return session.Run(command) + session.Run("wait 1"); }

	public static GameObject Obj(string name) { return Host.Objects.First(g => g.name == name); }

	public static void Send(string target, string message, object value = null) { GameObject.Find(target).SendMessage(message, value); }

	// What the game prints while the action runs outside a command.
	public static string Log(Action action)
	{
		var saved = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(saved); }
		return log.ToString();
	}
}
